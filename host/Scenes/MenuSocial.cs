// The services' parts of the menu and of the tally (jobs 31-35): Facebook sign-in, leaderboard,
// name badge and sharing; free gems video; PlayHaven placements; rate us, website, notifications;
// the cheat buttons. Only the objects and fields these scripts look up; blank placeholders for art.
using System;
using UnityEngine;
using PlayHaven;

namespace Host
{
	static partial class Scenes
	{
		static void MenuSocial(GameObject ui, GameObject main)
		{
			GameObject fb = Build.Go("Facebook", ui, false);

			// Facebook panel: the leaderboard table, its popup (connect? yes/no), log out, back.
			GameObject popup = Build.Go("FacebookPopup", fb, false);
			UILabel popupText = Build.Label(popup, "Text");
			GameObject yes = Build.Button<FacebookLogin>(popup, "Yes").gameObject;
			GameObject no = SocialHide(popup, "No", popup), close = SocialHide(popup, "Close", popup);
			GameObject table = Build.Go("Table", fb);
			Build.Add<UITable>(table);
			Build.Add<FacebookFriendListRepositionTable>(table);
			GameObject row = SocialRow(), loading = SocialLoading();
			GameObject noFriends = Build.Label(fb, "NoFriends", "No friends").gameObject, gift = Build.Label(fb, "GiftCoins", "+50").gameObject;
			Build.Button<FacebookLogout>(fb, "Logout", l => l.popup = popup);
			Build.Button<FacebookFriendListButton>(fb, "Friends");
			MenuToggle(fb, "Back", main, fb);

			// Name badge on the main panel; the leaderboard button opens the panel.
			GameObject badge = Build.Go("FacebookBadge", main);
			UILabel badgeName = Build.Label(badge, "Name");
			Build.Add<FacebookWidget>(Build.Go("FacebookWidget", main), w => { w.m_widget = badge; w.name_field = badgeName; });
			Build.Add<FacebookShowLeaderboard>(MenuToggle(main, "FacebookButton", fb, main).gameObject);

			// The Facebook handlers live on an object that is always active, so they hear the login events.
			GameObject fbMenu = Build.Go("FacebookMenu", ui);
			Build.Add<FetchFacebookData>(fbMenu);
			Build.Add<FacebookMenuHandler>(fbMenu, h =>
			{
				h.popup_dialog = popup; h.popup_text = popupText; h.yesButton = yes; h.noButton = no; h.closeButton = close;
				h.table = table; h.friend_prefab = row; h.no_friends = noFriends; h.loading = loading; h.GiftCoinsObj = gift;
				h.leaderboardName = Build.Label(fb, "LeaderboardName");
			});
			Build.Add<FacebookMenuManager>(fbMenu, m =>
			{
				m.popup_dialog = popup; m.popup_text = popupText; m.yesButton = yes; m.noButton = no; m.closeButton = close;
				m.table = table; m.name_popup = badge; m.widget_name = badgeName;
			});

			// Free gems video: the no-video popup and the gem count.
			GameObject gemsPopup = Build.Go("FreeGemsPopup", main, false);
			UILabel title = Build.Label(gemsPopup, "Title"), message = Build.LocLabel(gemsPopup, "Message").GetComponent<UILabel>();
			SocialHide(gemsPopup, "Close", gemsPopup);
			UILabel gems = Build.Label(main, "Gems");
			Build.Add<SRC_PlayerBalance>(gems.gameObject, b => b.m_Currency = SRC_PlayerBalance.ECurrency.Jewels);
			Build.Button<GetFreeCoins_Adcolony>(main, "FreeGems", g =>
			{
				g.goErrorMessagePopup = gemsPopup; g.labelErrorMessageTitle = title; g.labelErrorMessage = message; g.labelCoinAmount = gems;
			});

			// PlayHaven placements, rate us, website, notifications.
			Build.Button<UIShowPlayHavenAd>(main, "Offers", b => b.m_playHavenAd = SocialPlayHaven(ui, "menu_offers"));
			SRC_MoreGames more = Build.Button<SRC_MoreGames>(main, "MoreGames");
			more.MoreGamesNotification = Build.Label(more.gameObject, "Badge").gameObject;
			Build.Button<UIRateUsButton>(main, "RateUs");
			Build.Button<SRC_GoToWebsiteLink>(main, "Website", w => w.url = "https://website.example/game");
			Animation notes = Build.Clips(Build.Go("NotificationsPanel", main), 0.5f, "Notifications");
			Build.Button<SRC_NotificationsButton>(main, "Notifications", n => n.anim = notes);

			// Cheats: the manager and a button for each cheat the jobs name.
			GameObject cheats = Build.Go("Cheats", main);
			Build.Add<CheatsManager>(cheats, c => c.Label = Build.Label(cheats, "Label"));
			foreach (UICheatButton.EType t in Enum.GetValues(typeof(UICheatButton.EType)))
				if (t != UICheatButton.EType.eResetAchievements) Build.Button<UICheatButton>(cheats, "Cheat " + t, b => b.m_Type = t);
		}

		// The tally's Facebook part: share a result (and, in endless mode, the leaderboard and
		// sign-in gift). Returns the share button (TallyHudManager.facebookBut).
		static GameObject TallySocial(GameObject ui)
		{
			GameObject root = Build.Go("FacebookTally", ui);
			GameObject popup = Build.Go("SharePopup", root, false);
			UILabel text = Build.Label(popup, "Text");
			GameObject reward = Build.Label(popup, "Reward", "+50").gameObject;
			FacebookPost yes = Build.Button<FacebookPost>(popup, "Yes", p => p.label = text);
			GameObject no = SocialHide(popup, "No", popup), close = SocialHide(popup, "Close", popup);
			FacebookShareButton share = Build.Button<FacebookShareButton>(root, "Share", s =>
			{
				s.yesButton = yes.gameObject; s.noButton = no; s.closeButton = close;
			});
			Build.Add<UIButton>(share.gameObject);
			GameObject board = Build.Go("Leaderboard", root), table = Build.Go("Table", board);
			Build.Add<UITable>(table);
			GameObject fbPopup = Build.Go("LoginPopup", root, false);
			Build.Add<FetchFacebookData>(root);
			Build.Add<FacebookTallyManager>(root, m =>
			{
				m.FacebookPostRewardCreditsLabel = Build.Label(root, "ShareReward");
				m.facebookGemRewardGO = reward; m.popup_dialog = popup; m.popup_text = text;
				m.yesButton = yes.gameObject; m.noButton = no; m.closeButton = close; m.FB_Share_Btn = share.gameObject;
				m.table = table; m.friend_prefab = SocialRow(); m.loading = SocialLoading();
				m.no_friends = Build.Label(board, "NoFriends", "No friends").gameObject;
				m.leaderboardName = Build.Label(board, "LeaderboardName");
				m.GiftCoinsObj = Build.Label(board, "GiftCoins", "+50").gameObject;
				m.FB_ConnectToLeaderBoard = Build.Go("Connect", board);
				m.FB_popup = fbPopup; m.fb_popup_text = Build.Label(fbPopup, "Text"); m.FB_closeButton = SocialHide(fbPopup, "Close", fbPopup);
				m.LeaderboardObj = board; m.RangerLogo = Build.Go("RangerLogo", root); m.Ranger = Build.Go("Ranger", root);
			});
			return share.gameObject;
		}

		// A leaderboard row (prefab) with the labels FetchFacebookData fills.
		static GameObject SocialRow()
		{
			return Engine.Prefab("FriendRow", go => { Build.Label(go, "Name"); Build.Label(go, "Ranking"); Build.Label(go, "Score"); });
		}

		// What a leaderboard shows while it loads (prefab).
		static GameObject SocialLoading()
		{
			return Engine.Prefab("Loading", go => Build.Label(go, "Text", "..."));
		}

		// An object that receives "RequestPlayHavenContent" and asks PlayHaven for that placement.
		static GameObject SocialPlayHaven(GameObject parent, string placement)
		{
			return Build.Add<PlayHavenContentRequester>(Build.Go("PlayHaven " + placement, parent), r => r.placement = placement).gameObject;
		}

		// A button that hides target.
		static GameObject SocialHide(GameObject parent, string name, GameObject target)
		{
			return Build.Button<UIButtonActivate>(parent, name, b => { b.target = target; b.state = false; }).gameObject;
		}
	}
}
