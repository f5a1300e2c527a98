/*
 * Serializable states of a store transaction, running from Purchasing at 0 to Refunded at 5.
 */
using System;

namespace Eltanix
{
	[Serializable]
	public enum StoreTransactionState 
	{
		Purchasing,
		Purchased,
		Failed,
		Restored,
		Deferred,
		Refunded
		
	}
}
