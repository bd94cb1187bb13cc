/*
 * Fades a UI Image or Text from its colour to transparent black after a delay. It then disables
 * itself and zeroes its counters so it can run again when re-enabled. When a FadeIn sits on the
 * same object, the start colour comes from FadeIn's saved ogColor, because FadeIn blanks the
 * element's own colour.
 */
using UnityEngine;
using UnityEngine.UI;
public class FadeOpacity : MonoBehaviour
{
    public Image image2fade;
    public Text text2fade;
    public float delayDuration, fadeSpeed;
    private float colourChangeDuration, delayTime;
    public Color ogColor;
    private Color changedColor;
    public bool isImage, isText;
    // Start is called before the first frame update
    void Start()
    {
        if(GetComponent<FadeIn>() != null)
        {
            ogColor = GetComponent<FadeIn>().ogColor;
        }
        else
        {
            if(isImage == true)
            {
                ogColor = image2fade.color;
            }
            else if(isText == true)
            {
                ogColor = text2fade.color;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(delayTime < delayDuration)
        {
            delayTime = delayTime + Time.deltaTime;
            // Reads FadeIn's colour again on the frame the delay runs out, so a value that
            // FadeIn's Start set after this Start ran is still picked up.
            if(delayTime > delayDuration && GetComponent<FadeIn>() != null)
            {
                ogColor = GetComponent<FadeIn>().ogColor;
            }
        }
        else
        {
            colourChangeDuration = colourChangeDuration + Time.deltaTime * fadeSpeed;
            // The factor is doubled: with fadeSpeed 2 the element reaches full transparency 0.25
            // seconds after the delay ends.
            changedColor = Color.Lerp(ogColor, new Color(0, 0, 0, 0), 2 * colourChangeDuration);

            if(isImage == true)
            {
                image2fade.GetComponent<Image>().color = changedColor;
            }
            else if(isText == true)
            {
                text2fade.GetComponent<Text>().color = changedColor;
            }
            // The reset lets the Tutorial trigger re-enable this component for a fresh delay and
            // fade.
            if(changedColor == new Color(0, 0, 0, 0))
            {
                colourChangeDuration = 0;
                delayTime = 0;
                enabled = false;
            }
        }
    }
}
