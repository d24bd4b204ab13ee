using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class IAPManager : MonoBehaviour, IStoreListener
{
	public static IAPManager instance;

	private static IStoreController m_StoreController;          // The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

	[HideInInspector]
	public bool characterAvailableToPurchase;

	private List<string> listProducts = new List<string> ();


	private void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	private void Start ()
	{
		// If we haven't set up the Unity Purchasing reference
		if (m_StoreController == null) {
			InitializePurchasing ();
		}
	}

	public void InitializePurchasing ()
	{
		string tempDebugLogText = "IAPManager. start initialize purchasing.";

		HighScoreCounter.instance.SetProductIDs ();

		// If we have already connected to Purchasing ...
		if (IsInitialized ()) {
			// ... we are done here.
			return;
		}

		var builder = ConfigurationBuilder.Instance (
			              StandardPurchasingModule.Instance ());

		builder.AddProduct (HighScoreCounter.instance.CHAR_VikingGirl, ProductType.NonConsumable);
		builder.AddProduct (HighScoreCounter.instance.CHAR_HockeyPlayer, ProductType.NonConsumable);
		builder.AddProduct (HighScoreCounter.instance.CHAR_HockeyReferee, ProductType.NonConsumable);
		builder.AddProduct (HighScoreCounter.instance.CHAR_VikingBoy, ProductType.NonConsumable);


		UnityPurchasing.Initialize (this, builder);

		tempDebugLogText = "IAPManager. products added.";
		DebugManager.instance.IAPText (tempDebugLogText);
	}

	private bool IsInitialized ()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	private void Check_ProductsHasReseipts ()
	{
		string tempDebugLogText = "IAPManager. start checing products reseipts.";
		Debug.Log (tempDebugLogText);

		// If Purchasing has been initialized ...
		if (IsInitialized ()) {
			

			listProducts.Add(HighScoreCounter.instance.CHAR_VikingGirl);
			listProducts.Add(HighScoreCounter.instance.CHAR_HockeyPlayer);
			listProducts.Add(HighScoreCounter.instance.CHAR_HockeyReferee);
			listProducts.Add(HighScoreCounter.instance.CHAR_VikingBoy);

			for(int i = 0; i < listProducts.Count; i++){

				Product product = m_StoreController.products.WithID (listProducts[i]);

				tempDebugLogText = "IAPManager. product: " + listProducts[i] + " is in the list.";
				Debug.Log (tempDebugLogText);

				// If product with this ID exist and we already have valid receipt
				if (product != null && product.hasReceipt)
				{
					HighScoreCounter.instance.SetProductCharacter_Index (listProducts[i]);

					tempDebugLogText = "IAPManager. product: " + listProducts[i] + " exist and has reseipt.";
					Debug.Log (tempDebugLogText);
				} 
				else
				{
					tempDebugLogText = "IAPManager. product: " + listProducts[i] + " not exists or has no reseipt.";
					Debug.Log (tempDebugLogText);
				}

			}

		} 
		else {
			tempDebugLogText = "IAPManager. not initialized.";
			Debug.Log (tempDebugLogText);
		}
		DebugManager.instance.IAPText (tempDebugLogText);
	}

	//
	// --- IStoreListener
	//

	public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		Debug.Log ("IAPManager. initialized.");

		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;

		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;

		if (GameManager.instance.currentScene.name == GameManager.instance.sceneMainMenu) {
			Check_ProductsHasReseipts ();
		}
	}

	public void OnInitializeFailed (InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
		Debug.Log ("IAPManager. initialize failed. reason: " + error);

		if (GameManager.instance.currentScene.name == GameManager.instance.sceneMainMenu) {
			Check_ProductsHasReseipts ();
		}
	}

	public void CheckIfProductAvailableAndGetPrice (string currentProduct)
	{

		HighScoreCounter.instance.GetProductCharacter_Index (currentProduct);

		string tempDebugLogText;

		if (Shop.instance.currentProductCharacter_Index == 0) {
			if (IsInitialized ()) {

				Product product = m_StoreController.products.WithID (currentProduct);

				// If the look up found a product for this device's store and that product is ready to be sold ... 
				if (product != null && product.availableToPurchase) {
					// ... display the price string with the default text in a text object. If the price isn't available setPriceString will use the default text.
					characterAvailableToPurchase = true;
					Shop.instance.SetTextAndButton (characterAvailableToPurchase, product.metadata.localizedPriceString);
					Debug.Log ("Shop. Purchasing. product: " + currentProduct + " exist and available. price: " + product.metadata.localizedPriceString);
				} else {
					characterAvailableToPurchase = false;
					Shop.instance.SetTextAndButton (characterAvailableToPurchase, string.Empty);
					Debug.Log ("Shop. Purchasing. product: " + currentProduct + " not exist or not available.");
				}


				if (product != null) {
					if (product.availableToPurchase) {
						tempDebugLogText = currentProduct + " exist and available";
					} else {
						tempDebugLogText = currentProduct + " exist and not available";
					}
				} else {
					tempDebugLogText = currentProduct + " not exist";
				}


			} else {
				// ... otherwise inform the player and empty the console.

				characterAvailableToPurchase = false;
				Shop.instance.SetTextAndButton (characterAvailableToPurchase, string.Empty);
				Debug.Log ("Shop. Purchasing. not initialized.");
				tempDebugLogText = "not initialized";
			}
		} else {
			Shop.instance.SetTextAndButton (characterAvailableToPurchase, string.Empty);
			Debug.Log ("Shop. Purchasing. product: " + currentProduct + " unlocked.");
			tempDebugLogText = currentProduct + " unlocked";
		}

		DebugManager.instance.IAPText (tempDebugLogText);
	}

	public void BuyProduct (string productWeBuyingNow)
	{
		// If Purchasing has been initialized ...
		if (IsInitialized ()) {
			// ... look up the Product reference with the general product identifier the consumableProduct name from the Purchasing system.
			Product product = m_StoreController.products.WithID (productWeBuyingNow);

			// If the look up found a product for this device's store and that product is ready to be sold ... 
			if (product != null && product.availableToPurchase) {
				Debug.Log (productWeBuyingNow); 
				Debug.Log (string.Format ("Shop. Purchasing. purchasing product asychronously: {0}", product.definition.id));

				// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
				m_StoreController.InitiatePurchase (product);
			} else {
				Debug.Log ("Shop. Purchasing. buy product fail. not purchasing product, not found or not available.");
			}
		} else {
			// ... report the unavailability of Purchasing system.
			Debug.Log ("Shop. Purchasing. buy product fail. not initialized.");
		}
	}


	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args)
	{
		//character 1
		if (String.Equals (args.purchasedProduct.definition.id, HighScoreCounter.instance.CHAR_VikingGirl, StringComparison.Ordinal))
		{
			Debug.Log (string.Format ("Shop. Purchasing. purchase successful. product: {0}", args.purchasedProduct.definition.id));
		}

		//character 2
		else if (String.Equals (args.purchasedProduct.definition.id, HighScoreCounter.instance.CHAR_HockeyPlayer, StringComparison.Ordinal))
		{
			Debug.Log (string.Format ("Shop. Purchasing. purchase successful. product: {0}", args.purchasedProduct.definition.id));
		}

		//character 3
		else if (String.Equals (args.purchasedProduct.definition.id, HighScoreCounter.instance.CHAR_HockeyReferee, StringComparison.Ordinal))
		{
			Debug.Log (string.Format ("Shop. Purchasing. purchase successful. product: {0}", args.purchasedProduct.definition.id));
		}
		//character 4
		else if (String.Equals (args.purchasedProduct.definition.id, HighScoreCounter.instance.CHAR_VikingBoy, StringComparison.Ordinal))
		{
			Debug.Log (string.Format ("Shop. Purchasing. purchase successful. product: {0}", args.purchasedProduct.definition.id));
		} else {
			Debug.Log (string.Format ("Shop. Purchasing. purchase fail. unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}

		string recievedProduct = args.purchasedProduct.definition.id;


		Debug.Log (recievedProduct);
		Product product = m_StoreController.products.WithID (recievedProduct);

		string tempDebugLogText;

		if (product.hasReceipt) {
			tempDebugLogText = "IAPManager. product: " + recievedProduct + " has reseipt.";
			Debug.Log (tempDebugLogText);

			HighScoreCounter.instance.SetProductCharacter_Index (recievedProduct);
			Shop.instance.FinishPurchaseProcess (recievedProduct);
		} else {
			tempDebugLogText = "IAPManager. product: " + args.purchasedProduct.definition.id + " has no reseipt.";
			Debug.Log (tempDebugLogText);
		}

		// Return a flag indicating whether this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Complete when processing 
		// is complete and PurchaseProcessingResult.Pending when there are still pending transactions.
		return PurchaseProcessingResult.Complete;
	}

	//
	// --- IStoreListener (end)
	//


	//
	// --- OPTIONAL
	//


	public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log (string.Format ("Shop. Purchasing. fail. product: '{0}', reason: {1}", product.definition.storeSpecificId, failureReason));
	}
}
