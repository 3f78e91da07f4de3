using UnityEngine;
using UnityEngine.SceneManagement;

public class StartButton : MonoBehaviour
{
    public bool skipOpening;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClick()
    {
        PartSwitcher.Initialize(skipOpening);
        SceneManager.LoadScene("ConviniScene");
    }
}
