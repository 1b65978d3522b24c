/*
 * On Awake, gives each of the renderer's materials the render queue at the same index in m_queues,
 * stopping at the shorter array.
 */
using UnityEngine;

[AddComponentMenu("Rendering/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour {
	[SerializeField]
	protected int[] m_queues = new int[]{3000};

	protected void Awake () {
		if (renderer != null)
		{
			Material[] materials = renderer.materials;
			if(materials != null)
			{
				for(int i=0; i<materials.Length && i< m_queues.Length; ++i)
				{
					materials[i].renderQueue = m_queues[i];
				}
			}
		}
		
	}
}
