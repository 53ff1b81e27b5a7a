using UnityEngine;

/// <summary>
/// Singleton Script.  Include this class when you need a singleton class
/// </summary>
public abstract class SingletonScript<ScriptType> : MonoBehaviour 
	where ScriptType : SingletonScript<ScriptType>
{
	/// <summary>
	/// Singleton instance of this object.
	/// </summary>
	protected static ScriptType instance;

	/// <summary>
	/// Gets singleton instance of this object.
	/// </summary>
	/// <value>Singleton instance of this object.</value>
	public static ScriptType Instance
	{
		get
		{
			return instance;
		}
	}
	
	/// <summary>
	/// Initializes the singleton and keeps its object
	/// alive across scene loads.
	/// </summary>
	protected void Awake()
	{
		// If we already exist, destroy the new one
		if (instance != null)
		{
			// Only the duplicate component is destroyed, not its GameObject, so Instance keeps
			// returning the first one.
			DestroyImmediate(this);
			return;
		}

		instance = (ScriptType) this;

		// The whole GameObject survives scene loads, including its other components.
		DontDestroyOnLoad(gameObject);
	}
}
