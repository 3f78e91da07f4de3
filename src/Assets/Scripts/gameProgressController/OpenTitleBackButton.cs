using UnityEngine;

public class OpenTitleBackButton : MonoBehaviour
{
    public GameObject TitleBackPanel;
    public Waiter waiter;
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
        if(waiter.isWaiting)
            return;
        
        TitleBackPanel.SetActive(true);
    }
}
