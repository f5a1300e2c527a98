/*
 * Binds the base store to this game's fixed catalogue resource path.
 */
using GeneraRunnerEngine;

namespace Eltanix {
	public class Ben10StoreManager : StoreManager {
		protected const string CATALOGUE_RESOURCES_PATH = "Store/Ben10StoreCatalogue";

		public Ben10StoreManager() : base(CATALOGUE_RESOURCES_PATH) {
		}
	}
}
