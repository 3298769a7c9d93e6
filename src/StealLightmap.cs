/*
 * Copies baked and realtime lightmap placement and light probe usage from another renderer onto
 * this object's renderer, so this mesh shows that object's lighting; it also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class StealLightmap : MonoBehaviour {
        private MeshRenderer currentRenderer;
        public MeshRenderer lightmappedObject;

        /// <summary>
        /// Awake is called again here so the copy reruns each time the component is enabled,
        /// including in the editor.
        /// </summary>
        void OnEnable() {
            Awake();
        }

        void Awake () {
            currentRenderer = gameObject.GetComponent<MeshRenderer>();
            RendererInfoTransfer();
        }

        void RendererInfoTransfer()  {
            // Nothing is copied until both renderers exist.
            if(lightmappedObject == null || currentRenderer == null) return;

            currentRenderer.lightmapIndex = lightmappedObject.lightmapIndex;
            currentRenderer.lightmapScaleOffset = lightmappedObject.lightmapScaleOffset;
            currentRenderer.realtimeLightmapIndex = lightmappedObject.realtimeLightmapIndex;
            currentRenderer.realtimeLightmapScaleOffset = lightmappedObject.realtimeLightmapScaleOffset;
            currentRenderer.lightProbeUsage = lightmappedObject.lightProbeUsage;
        }
    }
