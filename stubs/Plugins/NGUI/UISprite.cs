// Stand-in for NGUI's UISprite: keeps the atlas sprite's name; draws nothing.
public class UISprite : UIBasicSprite
{
	public string spriteName;
}
