/*
 * Fades a UI Image or Text in from transparent black to its starting colour after a delay, then
 * disables itself. Start saves that colour into ogColor and blanks the element; Update counts the
 * delay and then lerps back. isImage wins when both flags are set.
 */
using UnityEngine;
using UnityEngine.UI;
public class FadeIn : MonoBehaviour
{
    public Image image2fade;
    public Text text2fade;
    public float fadeSpeed;
    public float colourChangeDuration;
    /// <summary>
    /// Public because FadeOpacity on the same object reads it as its own start colour.
    /// </summary>
    public Color ogColor;
    private Color changedColor;
    public float delayTime, delayDuration;
    public bool isImage,isText;

    // Start is called before the first frame update
    void Start()
    {
        
        if(isImage == true)
        {
            ogColor = image2fade.color;
            image2fade.color = new Color(0, 0, 0, 0);
        }
        else if(isText == true)
        {
            ogColor = text2fade.color;
            text2fade.color = new Color(0, 0, 0, 0);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(delayTime < delayDuration)
        {
            delayTime = delayTime + Time.deltaTime;

        }
        else
        {
            colourChangeDuration = colourChangeDuration + Time.deltaTime * fadeSpeed;
            // Lerp clamps its factor at 1, so with fadeSpeed 1 and a zero start the colour reaches
            // ogColor 0.5 seconds after the delay ends.
            changedColor = Color.Lerp(new Color(0, 0, 0, 0), ogColor, 2 * colourChangeDuration);

            if(isImage == true)
            {
                image2fade.GetComponent<Image>().color = changedColor;
            }
            else if(isText == true)
            {
                text2fade.GetComponent<Text>().color = changedColor;
            }
            // Exact equality only holds once the factor is clamped at 1, which ends the fade.
            if(changedColor == ogColor)
            {
                delayTime = 0;
                enabled = false;
            }
        }
    }
}
