using UnityEngine;

public class TextureLoader
{
    /// <summary>
    /// Puts the image at path on go's UITexture, adding one when go has none.
    /// </summary>
    public static void BeginLoad(GameObject go, string path)
    {
        UITexture texture = go.GetComponent<UITexture>() ?? go.AddComponent<UITexture>();
        texture.mainTexture = Resources.Load(path) as Texture;
    }
}
