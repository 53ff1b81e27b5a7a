using UnityEngine;

/// <summary>
/// The blurred flight behind the start view (MenuViewStart): the same capture of the level's
/// active camera as ScreenBlur, kept off in the scene until the view switches it on because no
/// background is cached yet; "endblur" then lets the view keep it.
/// </summary>
public class ScreenBlurInGame : ScreenBlur {
}
