/*
 * Looks up the CharacterShadow on its parent object at Start; its camera callbacks do nothing.
 */
using UnityEngine;

[AddComponentMenu("")]
public class CharacterShadowHelper : MonoBehaviour
{
    CharacterShadow shadow;
    void Start()
    {
        shadow = (CharacterShadow)transform.parent.GetComponent(typeof(CharacterShadow));
    }

    void OnPreCull()
    {
        
    }

    void OnPostRender()
    {
		
    }
	
}
