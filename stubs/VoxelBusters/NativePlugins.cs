// Stand-in for the native plugins (VoxelBusters.NativePlugins, VoxelBusters.Utility): the app
// store's billing, which always answers unpaid unless a test marks a product paid; the device's
// local notifications, kept in a list and printed; the share sheet, printed and closed; and a
// screenshot, a blank texture of the screen's size.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public class BillingProduct
    {
        public string ProductIdentifier { get; set; }
        public string LocalizedPrice { get; set; }
    }

    public enum eBillingTransactionState { PURCHASED, FAILED }

    public enum eBillingTransactionVerificationState { SUCCESS, FAILED }

    public class BillingTransaction
    {
        public string ProductIdentifier { get; set; }
        public eBillingTransactionState TransactionState { get; set; }
        public eBillingTransactionVerificationState VerificationState { get; set; }
    }

    public class Billing
    {
        public delegate void RequestForBillingProductsCompletion(BillingProduct[] _regProductsList, string _error);
        public delegate void ProductPurchaseCompletion(BillingTransaction _transaction);
        public delegate void RestorePurchasesCompletion(BillingTransaction[] _transactions, string _error);

        public static event RequestForBillingProductsCompletion DidFinishRequestForBillingProductsEvent;
        public static event ProductPurchaseCompletion DidFinishProductPurchaseEvent;
        public static event RestorePurchasesCompletion DidFinishRestoringPurchasesEvent;

        static HashSet<string> paid = new HashSet<string>();
        static HashSet<string> owned = new HashSet<string>();

        /// <summary>For tests only: the store takes payment for this product from now on.</summary>
        public static void MarkProductPaid(string productIdentifier) => paid.Add(productIdentifier);

        public void RequestForBillingProducts(BillingProduct[] products)
        {
            Console.WriteLine("[billing] products: " + string.Join(", ", products.Select(p => p.ProductIdentifier + " " + p.LocalizedPrice)));
            // Hands the requested products straight back with no error and no store call; the
            // plugin asks the store and answers with the store's own listing.
            DidFinishRequestForBillingProductsEvent?.Invoke(products, null);
        }

        public void BuyProduct(BillingProduct product)
        {
            bool bought = paid.Contains(product.ProductIdentifier);
            if (bought) owned.Add(product.ProductIdentifier);
            Console.WriteLine($"[billing] buy {product.ProductIdentifier}: {(bought ? "purchased" : "failed, not paid")}");
            DidFinishProductPurchaseEvent?.Invoke(new BillingTransaction
            {
                ProductIdentifier = product.ProductIdentifier,
                TransactionState = bought ? eBillingTransactionState.PURCHASED : eBillingTransactionState.FAILED,
                VerificationState = bought ? eBillingTransactionVerificationState.SUCCESS : eBillingTransactionVerificationState.FAILED
            });
        }

        public bool IsProductPurchased(string productIdentifier) => owned.Contains(productIdentifier);

        /// <summary>Reports the products bought with payment, verified.</summary>
        public void RestorePurchases()
        {
            Console.WriteLine("[billing] restore: " + (owned.Count == 0 ? "none" : string.Join(", ", owned)));
            DidFinishRestoringPurchasesEvent?.Invoke(owned.Select(id => new BillingTransaction
            {
                ProductIdentifier = id,
                TransactionState = eBillingTransactionState.PURCHASED,
                VerificationState = eBillingTransactionVerificationState.SUCCESS
            }).ToArray(), null);
        }
    }

    public enum eNotificationRepeatInterval { DAY }

    public class CrossPlatformNotification
    {
        public class AndroidSpecificProperties
        {
            public string ContentTitle { get; set; }
            public string TickerText { get; set; }
            public string LargeIcon { get; set; }
        }

        public string AlertBody { get; set; }
        public DateTime FireDate { get; set; }
        public eNotificationRepeatInterval RepeatInterval { get; set; }
        public string SoundName { get; set; }
        public AndroidSpecificProperties AndroidProperties { get; set; }
    }

    public class NotificationService
    {
        public delegate void ReceivedNotificationResponse(CrossPlatformNotification _notification);

        public static event ReceivedNotificationResponse DidLaunchWithLocalNotificationEvent;

        List<CrossPlatformNotification> scheduled = new List<CrossPlatformNotification>();

        public string ScheduleLocalNotification(CrossPlatformNotification notification)
        {
            scheduled.Add(notification);
            Console.WriteLine($"[notification] {notification.FireDate:yyyy-MM-dd HH:mm}, every {notification.RepeatInterval}: "
                + $"{notification.AndroidProperties?.ContentTitle} - {notification.AlertBody}");
            return scheduled.Count.ToString();
        }

        public void CancelAllLocalNotification() => scheduled.Clear();

        /// <summary>The app was opened from one of its notifications.</summary>
        public void LaunchedWithLocalNotification() =>
            DidLaunchWithLocalNotificationEvent?.Invoke(scheduled.LastOrDefault() ?? new CrossPlatformNotification());
    }

    public enum eShareResult { CLOSED }

    public class ShareSheet
    {
        public string Text { get; set; }
        internal Texture2D image;

        public void AttachImage(Texture2D texture) => image = texture;
    }

    public class Sharing
    {
        public delegate void SharingCompletion(eShareResult _result);

        public void ShowView(ShareSheet sheet, SharingCompletion onCompletion)
        {
            Console.WriteLine("[share] " + sheet.Text + (sheet.image == null ? "" : $" [image {sheet.image.width}x{sheet.image.height}]"));
            onCompletion?.Invoke(eShareResult.CLOSED);
        }
    }

    public class UI
    {
        public void SetPopoverPointAtLastTouchPosition() { }
    }

    public static class NPBinding
    {
        public static Billing Billing { get; } = new Billing();
        public static NotificationService NotificationService { get; } = new NotificationService();
        public static Sharing Sharing { get; } = new Sharing();
        public static UI UI { get; } = new UI();
    }

    public class BillingSettings
    {
        public BillingProduct[] Products { get; set; } = new BillingProduct[0];
    }

    public static class NPSettings
    {
        public static BillingSettings Billing { get; } = new BillingSettings();
    }
}

namespace VoxelBusters.Utility
{
    public static class TextureExtensions
    {
        /// <summary>Waits a frame, then hands back a blank texture of the screen's size.</summary>
        public static IEnumerator TakeScreenshot(Action<Texture2D> onCompletion)
        {
            yield return null;
            // Nothing is captured in this stub, while the plugin reads back the rendered frame.
            onCompletion(new Texture2D(Screen.width, Screen.height));
        }
    }
}
