/// <summary>
/// Keyboard navigation links of a menu control: the control that an arrow key selects from this
/// one. The menus set the links in code, since many rows are built at run time, and a link may lead
/// to a plain UIButtonKeys too.
/// </summary>
public class UIButtonKeysE : UIButtonKeys {

	public UIButtonKeys selectOnUp;
	public UIButtonKeys selectOnDown;
	public UIButtonKeys selectOnLeft;
	public UIButtonKeys selectOnRight;
}
