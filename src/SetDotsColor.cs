/*
 * Maps a dropdown choice to a dot colour. It stores the colour in GM.Instance.pointColor and
 * applies it to the dot image and the dropdown caption.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetDotsColor : MonoBehaviour
{
    public Dropdown dotDropDownColor;
    public GameObject dot;

    void Start()
    {
        dotDropDownColor.value = 0;
    }

    /// <summary>
    /// Index 0 is blue, 1 is gray and 2 is a custom RGB colour; any other index leaves all colours
    /// unchanged. The caption belongs to the Dropdown on this GameObject, not to dotDropDownColor.
    /// </summary>
    public void SetDotColor()
    {
        if (dotDropDownColor.value == 0)
        {
            GM.Instance.pointColor = Color.blue;
            dot.gameObject.GetComponent<Image>().color = GM.Instance.pointColor;
            gameObject.GetComponent<Dropdown>().captionText.color = GM.Instance.pointColor;
        }
        else if (dotDropDownColor.value == 1)
        {
            GM.Instance.pointColor = Color.gray;
            dot.gameObject.GetComponent<Image>().color = GM.Instance.pointColor;
            gameObject.GetComponent<Dropdown>().captionText.color = GM.Instance.pointColor;
        }
        else if (dotDropDownColor.value == 2)
        {
            GM.Instance.pointColor = new Color(0.51f, 0f, 0.51f);
            dot.gameObject.GetComponent<Image>().color = GM.Instance.pointColor;
            gameObject.GetComponent<Dropdown>().captionText.color = GM.Instance.pointColor;
        }
    }
}
