// Stand-in for NGUI's UIButtonKeys: marks a control reachable by key/controller navigation.
public class UIButtonKeys : UIKeyNavigation
{
}
