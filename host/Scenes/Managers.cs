// The persistent shop and progress managers of the first scene (each keeps itself, so its root is
// kept): the store with its items, billing, daily challenges, achievements, the endless objectives
// and power-up spacing. The free daily supply lives in the menu (MenuShop.cs): nothing keeps it.
using System;
using UnityEngine;

namespace Host
{
	static partial class Scenes
	{
		// The store's items (scene data), one for each entry of the catalog (stubs/Plugins/ItemShop/catalog.json), by its id and name.
		static void ShopManagers(GameObject root)
		{
			Build.Add<StoreManager>(root);
			Build.Add<StorePurchase>(root);
			foreach (ItemShop.Item item in ItemShop.ItemShopManager.GetAllItems())
			{
				string name = item.Name;
				Build.Add<StoreItem>(Build.Go(name, root), s =>
				{
					s.m_AndroidItemID = item.Id;
					s.m_Name1 = s.m_Name2 = name;
					if (Enum.TryParse(name, out s.m_ConsumableType)) s.m_Type = EStoreElementType.Consumable;
					else if (Enum.TryParse(name, out s.m_UnlockType)) s.m_Type = EStoreElementType.Unlock;
					else if (Enum.TryParse(name, out s.m_PremiumType)) s.m_Type = EStoreElementType.Premium;
					else if (Enum.TryParse(name, out s.m_GemsPackType)) s.m_Type = EStoreElementType.GemsPack;
					else
					{
						string[] part = name.Split('_');
						s.m_Type = EStoreElementType.Upgrade;
						s.m_UpgradeType = (Upgrade.EType)Enum.Parse(typeof(Upgrade.EType), part[0]);
						s.m_UpgradeLevel = (Upgrade.ELevel)Enum.Parse(typeof(Upgrade.ELevel), part[1]);
					}
				});
			}
		}

		static void ProgressManagers(GameObject root)
		{
			// Today's challenge is one of these (targets and rewards are scene data).
			GameObject daily = Build.Go("DailyChallenges", root);
			int[] start = { 0, 300, 100, 10, 1000, 500, 1 };
			foreach (EDailyChallengeType t in Enum.GetValues(typeof(EDailyChallengeType)))
				if (t != EDailyChallengeType.None)
					Build.Add<DailyChallenge>(Build.Go(t.ToString(), daily), c => { c.m_DailyType = t; c.m_StartValue = start[(int)t]; });
			Build.Add<DailyChallengesManager>(daily);

			Build.Add<AchievementManager>(Build.Go("Achievements", root));
			GameObject popup = Build.Go("AchievementPopup", root);
			Build.Add<AchievementPopup>(popup, p =>
			{
				p.obj_Act = Build.Go("Box", popup, false);
				p.levelTitle = Build.Label(p.obj_Act, "Title");
				p.MsgTime = 3f;
			});

			// The endless objectives, one list of tasks after another.
			Build.Add<TaskToDoManager>(Build.Go("TaskToDo", root), m =>
			{
				m.txt_completed = "Objective_Completed";
				m._LevelObjectiveList.Add(Objective(TaskType.C_COINS, 50, TaskType.M_JUMP, 10));
				m._LevelObjectiveList.Add(Objective(TaskType.M_RUNDISTANCE, 1000, TaskType.KILL_DRONES, 5));
				m._LevelObjectiveList.Add(Objective(TaskType.P_CREDITMAGNET, 1, TaskType.M_SLIDE, 20));
			});
			Build.Add<EventProcessManager>(Build.Go("EventProcess", root), e => { e.powerUpSpawnDistance = 400f; e.ursaSpawnDistance = 600f; });
		}

		static LevelObjective Objective(TaskType a, float countA, TaskType b, float countB)
		{
			LevelObjective o = new LevelObjective();
			o._Objective.Add(new TaskInfo { type = a, targetCount = countA, Localization_key = "CH_" + a });
			o._Objective.Add(new TaskInfo { type = b, targetCount = countB, Localization_key = "CH_" + b });
			return o;
		}
	}
}
