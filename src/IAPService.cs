/*
 * Connects the native billing plugin to the shop popup and a dialogue. Handlers are subscribed to
 * the billing events only while the component is enabled. Public methods start requests, and the
 * plugin reports the results through three events. Each handler compares returned product
 * identifiers with the products configured in NPSettings.Billing.Products, indexed by IAPId
 * constants, and forwards matches to ShopPopup as prices, purchase grants or restores.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

public class IAPService : MonoBehaviour 
{
	#region Members 

    //Panels
    public ShopPopup shopPopup;

    //Dialogue
    public DialogueScript dialogue;

    #endregion

    #region Unity Callbacks

    private void OnEnable() 
    {
        // Register for callback
        Billing.DidFinishRequestForBillingProductsEvent += OnDidFinishProductsRequest;
        // These subscriptions are balanced by the removals in OnDisable, so an inactive component
        // receives no billing callbacks and enabling it again does not add a handler twice.
        Billing.DidFinishProductPurchaseEvent += OnDidFinishTransaction;
        Billing.DidFinishRestoringPurchasesEvent += OnDidFinishRestoringPurchases;
    }

    private void OnDisable() 
    {
        // Un-Register for callback
        Billing.DidFinishRequestForBillingProductsEvent -= OnDidFinishProductsRequest;
        Billing.DidFinishProductPurchaseEvent -= OnDidFinishTransaction;
        Billing.DidFinishRestoringPurchasesEvent -= OnDidFinishRestoringPurchases;
    }

	#endregion

	#region Native Billing Service

    public void RequestBillingProducts()
	{
		// Nothing is returned here; the prices reach the popup only when
		// OnDidFinishProductsRequest fires.
		NPBinding.Billing.RequestForBillingProducts(NPSettings.Billing.Products);
	}

    public void RestorePurchases()
	{
        NPBinding.Billing.RestorePurchases();
	}

    public void BuyConsumableItem(BillingProduct _product)
    {
        // Consumables skip the ownership check so they can be bought repeatedly, and each purchase
        // is granted in OnDidFinishTransaction.
        NPBinding.Billing.BuyProduct(_product);
    }

    public void BuyNonConsumableItem(BillingProduct _product)
    {
        // The plugin's record of ownership decides the outcome: an owned product shows a localized
        // notice and never reaches BuyProduct.
        if(NPBinding.Billing.IsProductPurchased(_product.ProductIdentifier) == true)
        {
            dialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.ALREADY_PURCHASED));
        }
        else
        {
            NPBinding.Billing.BuyProduct(_product);    
        }
    }

	#endregion

    #region Native Callbacks

    private void OnDidFinishProductsRequest(BillingProduct[] _regProductsList, string _error)
    {
        // Any non-null error string counts as failure, and then the product list is not read at
        // all.
        if(_error != null)
        {
            dialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.CHECK_INTERNET_CONNECTION));
        }
        else
        {
            foreach (var _product in _regProductsList)
            {
                // Each returned product is checked against the six configured identifiers, and its
                // store-localized price string goes to the matching button label. Identifiers that
                // match none of them are ignored.
                if(_product.ProductIdentifier == NPSettings.Billing.Products[IAPId.NO_ADS_ID].ProductIdentifier)
                {
                    shopPopup.noAdsButtonText.text = _product.LocalizedPrice;    
                }
                else if(_product.ProductIdentifier == NPSettings.Billing.Products[IAPId.CURRENCY_1_PACK_ID].ProductIdentifier)
                {
                    shopPopup.currency1PackButtonText.text = _product.LocalizedPrice;    
                }
                else if(_product.ProductIdentifier == NPSettings.Billing.Products[IAPId.CURRENCY_2_PACK_ID].ProductIdentifier)
                {
                    shopPopup.currency2PackButtonText.text = _product.LocalizedPrice;    
                }
                else if(_product.ProductIdentifier == NPSettings.Billing.Products[IAPId.MUSIC_PACK_ID].ProductIdentifier)
                {
                    shopPopup.musicPackButtonText.text = _product.LocalizedPrice;    
                }
                else if(_product.ProductIdentifier == NPSettings.Billing.Products[IAPId.MEGA_PACK_ID].ProductIdentifier)
                {
                    shopPopup.megaPackButtonText.text = _product.LocalizedPrice;    
                }
                else if(_product.ProductIdentifier == NPSettings.Billing.Products[IAPId.ROYAL_PACK_ID].ProductIdentifier)
                {
                    shopPopup.royalPackButtonText.text = _product.LocalizedPrice;    
                }
            }
        }
    }

    private void OnDidFinishTransaction(BillingTransaction _transaction)
    {
        // Content is granted only for a non-null transaction that both passed verification and is
        // in the purchased state. Any other transaction is dropped without a message to the user.
        if(_transaction != null && _transaction.VerificationState == eBillingTransactionVerificationState.SUCCESS && _transaction.TransactionState == eBillingTransactionState.PURCHASED)
        {
            if(_transaction.ProductIdentifier == NPSettings.Billing.Products[IAPId.NO_ADS_ID].ProductIdentifier)
            {
                shopPopup.NoAdsBought();
            }
            else if(_transaction.ProductIdentifier == NPSettings.Billing.Products[IAPId.CURRENCY_1_PACK_ID].ProductIdentifier)
            {
                shopPopup.Currency1PackBought();
            }
            else if(_transaction.ProductIdentifier == NPSettings.Billing.Products[IAPId.CURRENCY_2_PACK_ID].ProductIdentifier)
            {
                shopPopup.Currency2PackBought();
            }
            else if(_transaction.ProductIdentifier == NPSettings.Billing.Products[IAPId.MUSIC_PACK_ID].ProductIdentifier)
            {
                shopPopup.MusicPackBought();
            }
            else if(_transaction.ProductIdentifier == NPSettings.Billing.Products[IAPId.MEGA_PACK_ID].ProductIdentifier)
            {
                shopPopup.MegaPackBought();
            }
            else if(_transaction.ProductIdentifier == NPSettings.Billing.Products[IAPId.ROYAL_PACK_ID].ProductIdentifier)
            {
                shopPopup.RoyalPackBought();
            }
        }
    }

    private void OnDidFinishRestoringPurchases(BillingTransaction[] _transactions, string _error) 
    {
        // The error argument is not checked, so a failed restore that still delivers an array is
        // processed in the same way.
        if(_transactions != null)
        {
            foreach (var _product in _transactions)
            {
                // Null or unverified entries are skipped one by one, so the remaining valid
                // restores still apply.
                if(_product == null || _product.VerificationState != eBillingTransactionVerificationState.SUCCESS)
                {
                    continue;
                }

                // Only the no-ads, music and royal packs are restored, and restored currency-pack
                // transactions fall through every branch.
                if(_product.ProductIdentifier == NPSettings.Billing.Products[IAPId.NO_ADS_ID].ProductIdentifier)
                {
                    shopPopup.NoAdsRestored();
                }
                else if(_product.ProductIdentifier == NPSettings.Billing.Products[IAPId.MUSIC_PACK_ID].ProductIdentifier)
                {
                    shopPopup.MusicPackRestored();
                }
                else if(_product.ProductIdentifier == NPSettings.Billing.Products[IAPId.ROYAL_PACK_ID].ProductIdentifier)
                {
                    shopPopup.RoyalPackRestored();
                }
            }
        }
	}

    #endregion
}
