// Stand-in for NGUI's UIScrollBar: a slider that scrolls a view (value and onChange come from UIProgressBar).
public class UIScrollBar : UISlider
{
}
