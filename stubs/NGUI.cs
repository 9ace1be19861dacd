// Stand-in for NGUI's UISprite and UIButton: MonoBehaviours that only hold the sprite names that InputControls sets.
// Nothing is drawn; NGUI's delivery of OnPress and OnClick is the host's part (example/ sends them).
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public string spriteName;
}

public class UIButton : MonoBehaviour
{
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
}
