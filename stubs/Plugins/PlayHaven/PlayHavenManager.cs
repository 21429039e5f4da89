// Stand-in for PlayHaven's manager (outside plug-in, not in the repository): no ad or purchase content exists here, so requests are logged, nothing is shown and no purchase is ever presented.
using UnityEngine;

namespace PlayHaven
{
	public class PlayHavenManager
	{
		public delegate void PurchasePresentedHandler(int requestId, Purchase purchase);

		static PlayHavenManager theInstance = new PlayHavenManager();

		public static PlayHavenManager instance
		{
			get { return theInstance; }
		}

		public static implicit operator bool(PlayHavenManager manager)
		{
			return !object.ReferenceEquals(manager, null);
		}

		// Raised when shown content offers a purchase; no content is shown, so never.
		public event PurchasePresentedHandler OnPurchasePresented;

		// No badge content: empty.
		public string Badge
		{
			get { return string.Empty; }
		}

		public void ContentRequest(string placement)
		{
			ContentRequest(placement, false);
		}

		public void ContentRequest(string placement, bool showsOverlayImmediately)
		{
			Debug.Log("[ads] PlayHaven content request '" + placement + "' reached the stand-in: no ad network, nothing shown");
		}

		public void ProductPurchaseResolutionRequest(PurchaseResolution resolution)
		{
			Debug.Log("[billing] PlayHaven purchase resolution: " + resolution);
		}
	}

	public class Purchase
	{
		public string productIdentifier;
		public int quantity;
		public string receipt;
	}

	public enum PurchaseResolution
	{
		Buy,
		Cancel,
		Error
	}
}
