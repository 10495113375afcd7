using UnityEngine;

/// Set a custom render queue on the target Renderer component.
[AddComponentMenu("Effects/SetRenderQueue")]
[RequireComponent(typeof(Renderer))]
public class RenderQueue : MonoBehaviour {
	/// The new Queue of the shared material.
	public int queue = 1;
	/// Optional array of render queues for multiple shared materials.
	public int[] queues;

	protected void Start() {
		// Without a queues array, nothing is applied, not even the single queue value.
		if (!renderer || !renderer.sharedMaterial || queues == null)
			return;
		renderer.sharedMaterial.renderQueue = queue;
		// Changes are made to shared materials, so they affect every renderer that uses them.
		for (int i = 0; i < queues.Length && i < renderer.sharedMaterials.Length; i++)
			renderer.sharedMaterials[i].renderQueue = queues[i];
	}
}
