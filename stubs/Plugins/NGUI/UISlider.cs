// Stand-in for NGUI's UISlider: a progress bar the user drags (value and onChange come from UIProgressBar).
public class UISlider : UIProgressBar
{
}
