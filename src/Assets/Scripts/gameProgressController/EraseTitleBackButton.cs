using UnityEngine;

public class EraseTitleBackButton : MonoBehaviour
{
    public GameObject TitleBackPanel;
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
        TitleBackPanel.SetActive(false);
    }
}
