/*
 * Tints the attached UI Image: ChangeColor fades it toward a target over time, stepped by Update,
 * while SetColorRapid and Erase set it at once and SetNoise swaps its material. currentTargetAlpha
 * records the last requested alpha so other code can read where the panel is heading.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelEffector : MonoBehaviour
{
    private Color colorChangeSpeed;
    private bool colorChangeUncompleted;
    private float currentColorChangeTime;
	public Material noiseMaterial;

    public bool noise{get;private set;}
    public float currentTargetAlpha {get; private set;}

    // Use this for initialization
    void Start()
    {
        colorChangeSpeed = new Color(0, 0, 0, 0);
        colorChangeUncompleted = false;
        currentColorChangeTime = 0;
        currentTargetAlpha =0;
    }

    // Update is called once per frame
    void Update()
    {
        if (colorChangeUncompleted)
        {
            Image image = this.gameObject.GetComponent<Image>();
            // Each frame adds speed times deltaTime until the time is used up.
            image.color += colorChangeSpeed * Time.deltaTime;
            currentColorChangeTime -= Time.deltaTime;
            if (currentColorChangeTime <= 0)
            {
                colorChangeUncompleted = false;
            }
        }
    }
	
    /// <summary>
    /// 指定した時間でパネルの色が変化する
    /// </summary>
    public void ChangeColor(Color colorFirst, Color colorTarget, float time)
    {
        currentTargetAlpha = colorTarget.a;
        // Near-zero times set the color directly, which also avoids dividing by zero.
        if(time<0.00001f){
			this.gameObject.GetComponent<Image>().color = colorTarget;
			colorChangeSpeed = new Color(0, 0, 0, 0);
			return;
		}
		// The fade starts from the requested RGB but the panel's current alpha; e.g. alpha 0.2 to
		// 1 over 2 s rises 0.4 per second.
		colorFirst = new Color(colorFirst.r,colorFirst.g,colorFirst.b,this.gameObject.GetComponent<Image>().color.a);
        this.gameObject.GetComponent<Image>().color = colorFirst;
        colorChangeSpeed = (colorTarget - colorFirst) / time;
        currentColorChangeTime = time;
        colorChangeUncompleted = true;
    }

    public void SetColorRapid(Color colorTarget){
        currentTargetAlpha = colorTarget.a;
        this.gameObject.GetComponent<Image>().color = colorTarget;
    }
	
    public void Erase()
    {
        currentTargetAlpha = 0;
        this.gameObject.GetComponent<Image>().color = new Color(0, 0, 0,0);
    }

	public void SetNoise(bool enabled){
		noise = enabled;
		if(enabled) this.gameObject.GetComponent<Image>().material = noiseMaterial;
		else this.gameObject.GetComponent<Image>().material = null;
	}
}
