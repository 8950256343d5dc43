/*
 * Copies a centered crop of each rendered camera frame into renderTexture while passing the full
 * frame on unchanged.
 */
using UnityEngine;

public class RecordCamera : MonoBehaviour
{
    public RenderTexture renderTexture;
    public Vector2 scale=new Vector2(1,0.5625f);
    public Vector2 offset = new Vector2(0, 0.21875f);

    /// <summary>
    /// For 1080x1920 the result is scale (1, 0.5625) and offset (0, 0.21875), which is a centered
    /// band; zero sizes keep the previous values.
    /// </summary>
    public void init(int width,int height) {
        if (width == 0 || height==0)
        {
            return;
        }
        if (width < height)
        {
            scale = new Vector2(1,(float)width / (float)height);
            offset = new Vector2(0, (1 - (float)width / (float)height) / 2); 
        }
        else
        {
            scale = new Vector2((float)height / (float)width, 1);
            offset = new Vector2((1 - (float)height / (float)width) / 2, 0);
        }
    }

    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(source, renderTexture, scale, offset);
        Graphics.Blit(source, destination);
    }

}
