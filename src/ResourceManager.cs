using UnityEngine;

/// <summary>
/// Loads texts and prefab templates by path through the engine's Resources.
/// </summary>
public class ResourceManager
{
	public enum ResourceLocation {
		Resource,
	}

	private static ResourceManager instance = null;

	public static ResourceManager getInstance() {
		if (instance == null) {
			instance = new ResourceManager();
		}
		return instance;
	}

	/// <summary>
	/// The text of the TextAsset at aPath ("Data/bad" is Resources/Data/bad.txt); null when missing.
	/// </summary>
	public string LoadText(string aPath, ResourceLocation aLocation) {
		TextAsset lText = Resources.Load(aPath) as TextAsset;
		if (lText == null) {
			Debug.LogError("Text not found: " + aPath);
			return null;
		}
		return lText.text;
	}

	/// <summary>
	/// The GameObject template at aPath, for Instantiate; null when missing.
	/// </summary>
	public GameObject LoadPrefab(string aPath, ResourceLocation aLocation) {
		GameObject lPrefab = Resources.Load(aPath) as GameObject;
		if (lPrefab == null) {
			Debug.LogError("Prefab not found: " + aPath);
		}
		return lPrefab;
	}
}
