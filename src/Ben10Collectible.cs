/*
 * Adds nothing to Collectible; every behaviour it has is inherited.
 */
using GeneraRunnerEngine;

namespace Eltanix {
	public class Ben10Collectible : Collectible {

	}
}
