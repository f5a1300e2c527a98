/*
 * Declares a LoseCondition subclass that adds no members of its own.
 */
using UnityEngine;

using GeneraRunnerEngine;

namespace Eltanix {
	public class Ben10LoseCondition : LoseCondition {

	}
}
