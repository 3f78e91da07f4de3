using UnityEngine;

public class TitleBackButton : MonoBehaviour
{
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
        AudioController.PlaySE("決定2");
        PartSwitcher.BackToTitle();
    }
}
