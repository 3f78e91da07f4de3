using UnityEngine;

public class SkipButton : MonoBehaviour
{
    public AdventurePartTextSystem adventurePartTextSystem;
    public ConviniTextSystem conviniTextSystem;
    public Waiter waiter;
    public static bool inConviniPart;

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
        
        if(!inConviniPart)
        {
            AudioController.PlaySE("決定2");
            adventurePartTextSystem.Skip();
        }
    }
}
