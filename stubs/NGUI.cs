// A plain stand-in of the NGUI widgets the scripts use (UILabel, UISprite): plain components.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
    public Color color;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
    public Color color;
}
