/*
 * Base for image effects. It builds a hidden material from the subclass's shader on first access,
 * disables itself when image effects or the shader are unsupported, and destroys the material on
 * disable.
 */
using UnityEngine;

[AddComponentMenu("")]
public abstract class PostProcessBase : MonoBehaviour
{
	protected Shader shader;
	private Material m_Material;

	protected Material material
	{
		get
		{
			if (m_Material == null)
			{
				m_Material = new Material(shader);
				m_Material.hideFlags = HideFlags.HideAndDontSave;
			}
			return m_Material;
		}
	}

	protected void OnEnable()
	{
		if (!SystemInfo.supportsImageEffects)
		{
			enabled = false;
			return;
		}

		if (!shader || !shader.isSupported)
		{
			enabled = false;
			return;
		}
	}

	protected void OnDisable()
	{
		if(m_Material)
		{
			DestroyImmediate(m_Material);
		}
	}
}
