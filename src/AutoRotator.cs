using UnityEngine;

public class AutoRotator : MonoBehaviour
{

    public float speed;

    // Update is called once per frame
    void Update()
    {
        // The minus sign makes positive speed turn clockwise around Z; speed 1 gives 5 degrees per
        // second.
        transform.Rotate(new Vector3(0, 0, 5) * Time.deltaTime * speed * (-1));
    }
}
