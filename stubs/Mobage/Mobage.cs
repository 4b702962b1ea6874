// Plain stand-in of the Mobage SDK: they keep what they are given and answer not available where asked. Sign-in completes
// with one stand-in user (an "establish_session" sign-in is cancelled while a test sets SocialService.TestOnlyNoSession);
// the Bank answers unpaid unless a test sets Bank.TestOnlyPayAllowed. Callbacks run at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mobage
{
	public enum ServerEnvironment { }

	/// <summary>The code spells success three ways; they are one value here.</summary>
	public enum SimpleAPIStatus { SimpleAPIStatusSuccess = 0, SimpleAPIStatusCompleted = 0, OK = 0, SimpleAPIStatusError = 1 }

	public enum CancelableAPIStatus { CancelableAPIStatusSuccess = 0, CancelableAPIStatusCompleted = 0, Complete = 0, CancelableAPIStatusCancel = 1, CancelableAPIStatusError = 2 }

	public enum DismissableAPIStatus { DismissableAPIStatusSuccess, DismissableAPIStatusDismiss, DismissableAPIStatusError }

	public enum Gravity { BottomLeft }

	public class Error
	{
		public string description;
		public string localizedDescription;

		public Error(string description)
		{
			this.description = description;
			localizedDescription = description;
		}

		public override string ToString() { return description; }
	}

	public class User
	{
		public string uid;
		public string nickname;
	}

	public class ItemData
	{
		public string itemId;
		public string name;
		public int price;
		public string currency;
		public string originPriceLabel;
		public string imageUrl;
	}

	public class Transaction
	{
		public string transactionId;
	}

	public class Mobage
	{
		public class MobageUIVisibleNotification
		{
			public bool visible;

			public MobageUIVisibleNotification(bool visible) { this.visible = visible; }
		}

		public delegate void MobageUIVisibleNotificationDelegate(MobageUIVisibleNotification notification);

		public static event MobageUIVisibleNotificationDelegate MobageUIVisible;

		public static void initializeMobageWithStandardParameters(ServerEnvironment environment, string appId, string version, string consumerKey, string consumerSecret)
		{
		}

		/// <summary>A Mobage page opens and, with nothing to show, closes again.</summary>
		internal static void OpenAndClosePage()
		{
			if (MobageUIVisible != null) MobageUIVisible(new MobageUIVisibleNotification(true));
			if (MobageUIVisible != null) MobageUIVisible(new MobageUIVisibleNotification(false));
		}
	}

	public static class SocialService
	{
		static readonly User standInUser = new User { uid = "stub-user-1", nickname = "Stand-in Player" };

		internal static User SignedInUser { get; private set; }
		public static string LastCustomerRelationPage { get; private set; }

		/// <summary>Test switch, stand-in only: while true, there is no session to establish and an "establish_session" sign-in answers cancelled.</summary>
		public static bool TestOnlyNoSession;

		public static void executeLoginWithParams(List<string> paramNames, List<string> paramValues, Action<CancelableAPIStatus, Error> onComplete)
		{
			if (TestOnlyNoSession && paramValues.Contains("establish_session")) {
				Debug.Log("Mobage stand-in: no session to establish (test switch), sign-in cancelled");
				onComplete(CancelableAPIStatus.CancelableAPIStatusCancel, null);
				return;
			}
			SignedInUser = standInUser;
			Debug.Log("Mobage stand-in: signed in as " + standInUser.uid);
			onComplete(CancelableAPIStatus.CancelableAPIStatusSuccess, null);
		}

		public static void executeLogout(Action<SimpleAPIStatus, Error> onComplete)
		{
			SignedInUser = null;
			onComplete(SimpleAPIStatus.SimpleAPIStatusSuccess, null);
		}

		public static void getASCItems(Action<SimpleAPIStatus, Error, List<ItemData>> onComplete)
		{
			// There are always no items here; the SDK lists the items the server offers.
			onComplete(SimpleAPIStatus.SimpleAPIStatusSuccess, null, new List<ItemData>());
		}

		public static void getCurrentBalance(Action<SimpleAPIStatus, Error, string, string, int> onComplete)
		{
			// The balance is always 0 here, whatever the account holds on the server.
			onComplete(SimpleAPIStatus.SimpleAPIStatusSuccess, null, "Coins", string.Empty, 0);
		}

		public static void purchaseASCItem(ItemData item, Action<CancelableAPIStatus, Error> onComplete)
		{
			Debug.Log("Mobage stand-in: purchaseASCItem " + (item == null ? "null" : item.itemId) + (Bank.TestOnlyPayAllowed ? " paid (test switch)" : " not paid"));
			onComplete(Bank.TestOnlyPayAllowed ? CancelableAPIStatus.CancelableAPIStatusSuccess : CancelableAPIStatus.CancelableAPIStatusCancel, null);
		}

		public static void showPromotions(string type, string category, Action<DismissableAPIStatus, Error> onComplete)
		{
			onComplete(DismissableAPIStatus.DismissableAPIStatusDismiss, null);
		}

		public static void showCommunityButton(Gravity gravity, string style)
		{
		}

		public static void hideCommunityButton()
		{
		}

		public static void openCustomerRelationPage(string page)
		{
			LastCustomerRelationPage = page;
			Debug.Log("Mobage stand-in: customer relation page " + page + " is not available");
			Mobage.OpenAndClosePage();
		}
	}

	public static class People
	{
		public static void getCurrentUser(Action<SimpleAPIStatus, Error, User> onComplete)
		{
			User user = SocialService.SignedInUser;
			if (user == null)
				onComplete(SimpleAPIStatus.SimpleAPIStatusError, new Error("Not logged in"), null);
			else
				onComplete(SimpleAPIStatus.SimpleAPIStatusSuccess, null, user);
		}
	}

	public static class Auth
	{
		public static void authorizeToken(string token, Action<SimpleAPIStatus, Error, string> onComplete)
		{
			onComplete(SimpleAPIStatus.SimpleAPIStatusSuccess, null, "verifier-" + token);
		}

		public static void executeUserUpgradeWithParams(List<string> paramNames, List<string> paramValues, Action<CancelableAPIStatus, Error> onComplete)
		{
			onComplete(CancelableAPIStatus.CancelableAPIStatusSuccess, null);
		}
	}

	/// <summary>Holds the stand-in's only switch for paying. The game never sets it; purchase checks stay in force.</summary>
	public static class Bank
	{
		/// <summary>Test switch, stand-in only: while true, bank purchases answer paid.</summary>
		public static bool TestOnlyPayAllowed;
	}

	public static class BankInventory
	{
		public static void getItemForId(string itemId, Action<SimpleAPIStatus, Error, ItemData> onComplete)
		{
			var item = new ItemData { itemId = itemId, name = itemId, price = 0, currency = string.Empty, originPriceLabel = string.Empty, imageUrl = string.Empty };
			onComplete(SimpleAPIStatus.SimpleAPIStatusSuccess, null, item);
		}
	}

	public static class BankDebit
	{
		static int lastTransaction;

		public static void createTransactionForItem(ItemData item, int quantity, string comment, Action<CancelableAPIStatus, Error, Transaction> onComplete)
		{
			if (!Bank.TestOnlyPayAllowed) {
				Debug.Log("Mobage stand-in: payment not available, transaction cancelled");
				onComplete(CancelableAPIStatus.CancelableAPIStatusCancel, null, null);
				return;
			}
			lastTransaction++;
			onComplete(CancelableAPIStatus.CancelableAPIStatusSuccess, null, new Transaction { transactionId = "stub-transaction-" + lastTransaction });
		}

		public static void openTransaction(Transaction transaction, Action<SimpleAPIStatus, Error, Transaction> onComplete)
		{
			if (!Bank.TestOnlyPayAllowed || transaction == null)
				onComplete(SimpleAPIStatus.SimpleAPIStatusError, new Error("Payment not available"), transaction);
			else
				onComplete(SimpleAPIStatus.SimpleAPIStatusSuccess, null, transaction);
		}
	}

	public static class RemoteNotification
	{
		public static void setRemoteNotificationsEnabled(bool enabled, Action<SimpleAPIStatus, Error> onComplete)
		{
			onComplete(SimpleAPIStatus.SimpleAPIStatusSuccess, null);
		}
	}

	public static class Analytics
	{
		/// <summary>The events reported, each as {eventName, payload, playerState}.</summary>
		public static readonly List<string[]> Reported = new List<string[]>();

		public static void reportGameEvent(string eventName, string payload, string playerState)
		{
			Reported.Add(new[] { eventName, payload, playerState });
			Debug.Log("Mobage stand-in analytics: " + eventName + " " + payload + " " + playerState);
		}
	}
}
