/*
 * Places a player carrying Ben10ShadowController above ModuleObject blocks and reads the shadow
 * renderer's height after one frame. Block gives each module collision actions and a unit box
 * collider on a child. The tests expect the shadow on the highest top below the player whose
 * default or top action is BlockTop. When MinHeight is negative, the module's transform Y is used
 * instead, and the shadow sits at -10000 when nothing is below.
 */
using UnityEngine;
using GeneraRunnerEngine;
using Xunit;

namespace Eltanix.Tests {
	public class ShadowTests : GameTest {
		private const float OFFSET_Y = 0.05f;

		private static Ben10ShadowController Player(float x, float y) {
			GameObject player = new GameObject("Player");
			// The player stays inactive until ShadowRenderer is assigned, so the controller is
			// only activated once it has a renderer.
			player.SetActive(false);
			player.transform.position = new Vector3(x, y, 0f);
			Ben10ShadowController shadow = player.AddComponent<Ben10ShadowController>();
			shadow.ShadowRenderer = new GameObject("Shadow").AddComponent<Renderer>();
			player.SetActive(true);
			return shadow;
		}

		/// <summary>
		/// A module whose collider, on a child, is a unit box with its top at the given height.
		/// </summary>
		private static ModuleObject Block(float x, float top, CollisionAction defaultAction, CollisionAction topAction) {
			ModuleObject module = new GameObject("Module").AddComponent<ModuleObject>();
			// The transform sits one unit below the top and the child collider's centre half a
			// unit below it. For example, Block(0, 4) puts the transform at 3 and the box at 3 to
			// 4.
			module.transform.position = new Vector3(x, top - 1f, 0f);
			module.CollisionConfig.DefaultCollisionAction = defaultAction;
			module.CollisionConfig.TopCollisionAction = topAction;
			GameObject part = new GameObject("Part");
			part.transform.parent = module.transform;
			part.transform.position = new Vector3(x, top - 0.5f, 0f);
			part.AddComponent<BoxCollider>();
			return module;
		}

		private static float ShadowY(Ben10ShadowController shadow) {
			StandInEngine.RunFrames(1);
			// Removing the offset leaves the ground height, so the asserts can compare against
			// block tops directly.
			return shadow.ShadowRenderer.transform.position.y - OFFSET_Y;
		}

		[Fact]
		public void ShadowSitsOnHighestBlockingTopBelowThePlayer() {
			Ben10ShadowController shadow = Player(0f, 10f);
			// The block at 2 blocks by default and the block at 5 blocks on top. The block at 7
			// blocks nothing, and the block at 8 lies at x 3, away from the player, so 5 wins.
			Block(0f, 2f, CollisionAction.BlockTop, CollisionAction.None);
			Block(0f, 5f, CollisionAction.None, CollisionAction.BlockTop);
			Block(0f, 7f, CollisionAction.None, CollisionAction.None);
			Block(3f, 8f, CollisionAction.BlockTop, CollisionAction.None);

			Assert.Equal(5f, ShadowY(shadow), 3);
		}

		[Fact]
		public void ModuleWithNegativeMinHeightUsesItsTransformY() {
			Ben10ShadowController shadow = Player(0f, 10f);
			// With MinHeight negative the shadow uses the transform Y of 3, not the collider top
			// of 4.
			Block(0f, 4f, CollisionAction.BlockTop, CollisionAction.None).Config.MinHeight = -1f;

			Assert.Equal(3f, ShadowY(shadow), 3);
		}

		[Fact]
		public void ShadowFollowsPlayerDownAndParksFarBelowWithNoGround() {
			Ben10ShadowController shadow = Player(0f, 10f);
			Block(0f, 6f, CollisionAction.BlockTop, CollisionAction.None);
			Block(5f, 2f, CollisionAction.BlockTop, CollisionAction.None);
			Assert.Equal(6f, ShadowY(shadow), 3);

			shadow.transform.position = new Vector3(5f, 10f, 0f);
			Assert.Equal(2f, ShadowY(shadow), 3);

			shadow.transform.position = new Vector3(9f, 10f, 0f);
			// At x 9 no block lies below, so the shadow parks at -10000.
			Assert.Equal(-10000f, ShadowY(shadow), 1);

			shadow.transform.position = new Vector3(0f, 10f, 0f);
			// Moving back over the first block returns the shadow to 6, so the parked state does
			// not stick.
			Assert.Equal(6f, ShadowY(shadow), 3);
		}
	}
}
