/*
 * Places a shadow renderer under the object every frame, at the highest ground below it that
 * blocks from the top. Rays are cast 20 units downward, and only hits on modules whose collision
 * config blocks from the top count as ground. Enabling the component shows the shadow, disabling
 * hides it, and Update does its work only while IsShowed is true.
 */
using UnityEngine;
using GeneraRunnerEngine;

namespace Eltanix {
    public class Ben10ShadowController: MonoBehaviour {
        public Renderer ShadowRenderer;
        /// <summary>
        /// Added to the ground point, so with the defaults the shadow sits 0.05 above the ground
        /// and is shifted 1.5 units on both x and z.
        /// </summary>
        public Vector3 Offset = new Vector3(1.5f,0.05f,1.5f);
        /// <summary>
        /// float.MinValue means no ground has been found yet in the current raycast pass; each pass
        /// starts over from it.
        /// </summary>
        protected float TargetY = float.MinValue;
        public bool IsShowed { get; protected set; }

        protected virtual void Awake() {
            ShowShadow(true);
        }

        protected virtual void OnEnable() {
            ShowShadow(true);
        }

        protected virtual void OnDisable() {
            ShowShadow(false);
        }
        protected virtual void Update() {
            if(IsShowed) {
                // RaycastAll returns every collider within 20 units below, not just the nearest,
                // so the loop can pick the highest valid surface.
                RaycastHit[] hits = Physics.RaycastAll(transform.position, Vector3.down, 20f);
                if(hits != null) {
                    TargetY = float.MinValue;
                    for (int i = 0, count = hits.Length; i < count; i++) {
                        RaycastHit hit = hits[i];
                        if(hit.collider != null) {
                            ModuleObject module = hit.collider.gameObject.GetComponentInHierarchy<ModuleObject>(true, true);

                            if (module != null && module.CollisionConfig != null) {
                                if (module.CollisionConfig.DefaultCollisionAction == CollisionAction.BlockTop || module.CollisionConfig.TopCollisionAction == CollisionAction.BlockTop) {
                                    // A module with MinHeight of 0 or more uses the exact hit
                                    // height; any other module uses its own transform height. Only
                                    // the largest value is kept.
                                    float topY = module.Config.MinHeight >= 0? hit.point.y: module.transform.position.y;
                                    if (TargetY < topY) { TargetY = topY; }                                    
                                }
                            }
                        }
                    }

                    // With no blocking ground found, the shadow is moved far below the object.
                    if(TargetY == float.MinValue) {
                        TargetY = -10000f;
                    }

                    if(TargetY > float.MinValue) {
                        ShadowRenderer.transform.position = new Vector3(transform.position.x, TargetY, transform.position.z) + Offset;
                    }
                }
            }
        }

        public virtual void ShowShadow(bool show) {
            // IsShowed changes only when a ShadowRenderer is assigned; without one it stays false
            // and Update does nothing.
            if(ShadowRenderer != null) {
                ShadowRenderer.enabled = show;
                IsShowed = show;
            }
        }
        
    }
}
