// Stand-in for NGUI's UIButtonColor: the base of UIButton (no colour changes are drawn).
public class UIButtonColor : UIWidgetContainer
{
}
