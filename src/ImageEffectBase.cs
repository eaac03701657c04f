using UnityEngine;

/// <summary>
/// Base for a camera's image effect: it turns itself off where image effects or its shader are not
/// supported, and builds its material from the shader when first used.
/// </summary>
[AddComponentMenu("")]
[RequireComponent (typeof(Camera))]
public class ImageEffectBase : MonoBehaviour {

	/// Provides a shader property that is set in the inspector
	/// and a material instantiated from the shader	
	public Shader shader;
	private Material m_Material;

	// Called when start
	protected void Start () {
		// Disable the image effect if the shader can't
		// run on the users graphics card
		if (!SystemInfo.supportsImageEffects)
		{
			enabled = false;
			return;
		}

		if (!shader.isSupported)
			enabled = false;
	}

	protected Material material {
		get
		{	
			// Built lazily from shader and hidden from the scene; OnDisable destroys it, so the
			// next access builds a fresh one.
			if (m_Material == null)
			{
				m_Material = new Material(shader);
				m_Material.hideFlags = HideFlags.HideAndDontSave;
			}
			return m_Material;
		}
	}

	protected void OnDisable() {
		if(m_Material)
			DestroyImmediate(m_Material);
	}

}
