/*
 * Sets the label under the "Button" child to a fixed string on Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class HotTest2Control : MonoBehaviour
{
    public void Start()
    {
        transform.Find("Button/Text").GetComponent<Text>().text = "From Test2Control";
    }
}
