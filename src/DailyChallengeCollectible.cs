/*
 * A spinning daily-challenge card. On its first Start it asks DailyChallengeManager which card
 * type to show. It colours the card with the material for that type, or hides the card when the
 * manager returns None. On collision it reports its id to the manager, runs the base collect and
 * destroys itself. Type holds the enum as an int, and GetId turns it back into the enum name that
 * the manager stores and compares.
 */
using UnityEngine;

using System;

namespace Eltanix {
    public class DailyChallengeCollectible : Ben10Collectible{
        public float MoveSpeed = 10f;
        /// <summary>
        /// Degrees added around the up axis on every Update call.
        /// </summary>
        public float RotationSpeed = 3f;
        [HideInInspector]
        public int Type;
        public Material CardRed;
        public Material CardBlue;
        public Material CardOrange;
        public Material CardPurple;
        public Material CardGreen;
        public Renderer RenderCard;
        public Vector3 Rotation;
        private bool isInit;

        private void Start() {
            if (!isInit) {
                isInit = true;
                // SpawnItem returns None once a card has been handed out in the current level.
                // Only the first card after a Game mode start gets a type; any later one hides its
                // card mesh.
                DailyChallengeCollectibleType type = Ben10GameManager.Instance.DailyChallengeManager.SpawnItem();
                if(type != DailyChallengeCollectibleType.None) {
                    Type = (int)type;
                    InitCollectible();
                }
                else {
                    RenderCard.gameObject.SetActive(false);
                }
            }

            // Gives each card a starting angle from its z position; for example, z = 370 gives 370
            // % 360 = 10 degrees, so cards along the track do not spin in step.
            transform.Rotate(Vector3.up * (transform.position.z % 360));
        }

        protected virtual void Update() {
            transform.Rotate(Vector3.up * RotationSpeed);
        }

        public override void Collide(Collider collider) {
            base.Collide(collider);

            Collect();
        }

        public override void Collect() {
            // The id is reported to the manager first, then the base collect runs, and then the
            // object is destroyed.
            DailyChallengeManager.Instance.ItemCollected(this);
            base.Collect();
            Destroy(this.gameObject);
        }
        
        public virtual void SetId(DailyChallengeCollectibleType type) {
            Type = (int)type;
        }

        public virtual string GetId() {
            // Returns the enum name, for example "SumoRed", the same form LoadTotalItems and the
            // saved list use.
            return ((DailyChallengeCollectibleType)Type).ToString();
        }

        protected void InitCollectible() {
            if (RenderCard != null) {
                // Any type without a case, None included, leaves the renderer's current material.
                switch ((DailyChallengeCollectibleType)Type) {
                    case DailyChallengeCollectibleType.SumoBlue:
                        RenderCard.material = CardBlue;
                        break;
                    case DailyChallengeCollectibleType.SumoGreen:
                        RenderCard.material = CardGreen;
                        break;
                    case DailyChallengeCollectibleType.SumoOrange:
                        RenderCard.material = CardOrange;
                        break;
                    case DailyChallengeCollectibleType.SumoPurple:
                        RenderCard.material = CardPurple;
                        break;
                    case DailyChallengeCollectibleType.SumoRed:
                        RenderCard.material = CardRed;
                        break;
                    default:

                        break;
                }
            }
        }

    }
}
