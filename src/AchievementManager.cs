/*
 * Tracks progress toward thirty named achievements, keeps the counters in the player profile, and
 * reports progress to the platform's Social API. Gameplay code calls UpdateAchievement with an
 * achievement type, an optional event and a value. That call updates one counter in the shared
 * achievementsInfo struct, then decides whether the achievement is complete. It then uploads full
 * or partial progress when a user is signed in, and writes the counter back to the profile through
 * UpdateProfileInfo. Start clears all state through InitializeAchievements. ReadFromProfile must
 * run after that to load saved counters and completion flags. UploadAllAchievements pushes the
 * whole current state at once.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

/// <summary>
/// Persists across scene loads. The enum value of each EAchievementType is used directly as an
/// index into achievementsCompletedArray, achievementSpecificName and the profile's completion
/// string, so all three must follow the enum's order.
/// </summary>
public class AchievementManager : MonoSingleton<AchievementManager> {
    /// <summary>
    /// A pair of current and target values. Completion checks compare currentValue &gt;= maxValue.
    /// </summary>
    private struct IntegerCounter {
        public int currentValue;
        public int maxValue;
        /// <summary>
        /// Clears progress and sets a new target. Reset(1) means a single step reaches the goal.
        /// </summary>
        public void Reset(int max) {
            currentValue = 0;
            maxValue = max;
        }
    }

    /// <summary>
    /// All live achievement counters in one struct. It is held by value in the achievementsInfo
    /// field, so every update goes through that field directly; copying it into a local and
    /// changing the copy would leave the real state untouched.
    /// </summary>
    private struct AchievementsVars {
        public int currentLevelChapter1;
        public int currentLevelChapter2;
        public int currentLevelChapter3;
        public int currentLevelChapter4;
        public int currentLevelChapter5;
        public int healthUpgrades;
        /// <summary>
        /// Bit n-1 is set once road enemy n (1 to 8) has been defeated. Completion needs all eight
        /// low bits, the value 255.
        /// </summary>
        public uint roadEnemiesBitList;
        public IntegerCounter glideJumpUpgrades;
        public IntegerCounter slideRollUpgrades;
        public IntegerCounter dropzoneUpgrades;
        public IntegerCounter scavengerUpgrades;
        public float runDistanceWithoutHits;
        public IntegerCounter creditsInLevel2Chapter4;
        /// <summary>
        /// Each check flag marks an open tracking window for a timed or level-scoped challenge.
        /// Events that count toward the challenge are ignored while its flag is false.
        /// </summary>
        public bool checkCreditsInLevel2Chapter4;
        public int wallRuns;
        public int enemiesWithCutlass;
        public bool droidSequenceDamage;
        public bool checkDroidSequenceDamage;
        public int creditsUsedInStore;
        public float distanceOnZipLine;
        public int freeSupplyCrates;
        public float distanceFalling;
        public uint hiddenLevelsBitList;
        public float distanceRunning;
        public int creditsCollected;
        public uint historyCardsBitList;
        public int meiaNamieDodges;
        public bool checkMeiaNamieDodges;
        public bool firstUrsaDamage;
        public bool checkFirstUrsaDamage;
        /// <summary>
        /// Compared for equality with the value passed in for ThickSkinned. Initialize sets it to
        /// 1, and no other code in this class writes it.
        /// </summary>
        public int quneiFoyetLastHelth;
        public float wolovskiDefeatTime;
        public bool checkWolovskiDefeatTime;
        public int currentRank;
        /// <summary>
        /// Sets every counter to its starting state. Each of the four upgrade counters targets one
        /// level. The credit counter for level 2 of chapter 4 starts with a zero target, which its
        /// reset event also restores.
        /// </summary>
        public void Initialize() {
            this.currentLevelChapter1 = 0;
            this.currentLevelChapter2 = 0;
            this.currentLevelChapter3 = 0;
            this.currentLevelChapter4 = 0;
            this.currentLevelChapter5 = 0;
            this.healthUpgrades = 0;
            this.roadEnemiesBitList = 0u;
            this.glideJumpUpgrades.Reset(1);
            this.slideRollUpgrades.Reset(1);
            this.dropzoneUpgrades.Reset(1);
            this.scavengerUpgrades.Reset(1);
            this.runDistanceWithoutHits = 0f;
            this.creditsInLevel2Chapter4.Reset(0);
            this.checkCreditsInLevel2Chapter4 = false;
            this.wallRuns = 0;
            this.enemiesWithCutlass = 0;
            this.droidSequenceDamage = false;
            this.checkDroidSequenceDamage = false;
            this.creditsUsedInStore = 0;
            this.distanceOnZipLine = 0f;
            this.freeSupplyCrates = 0;
            this.distanceFalling = 0f;
            this.hiddenLevelsBitList = 0u;
            this.distanceRunning = 0f;
            this.creditsCollected = 0;
            this.historyCardsBitList = 0u;
            this.meiaNamieDodges = 0;
            this.checkMeiaNamieDodges = false;
            this.firstUrsaDamage = false;
            this.checkFirstUrsaDamage = false;
            this.quneiFoyetLastHelth = 1;
            this.wolovskiDefeatTime = 0f;
            this.checkWolovskiDefeatTime = false;
            this.currentRank = 0;
        }
    }

    /// <summary>
    /// Length of the completion array, of the name table, and of the completion string in the
    /// profile.
    /// </summary>
    private const int MaxAchievements = 30;
    /// <summary>
    /// One bit per history card, so all 32 bits of the uint are used.
    /// </summary>
    private const int MaxHistoryCards = 32;
    private const int MaxHiddenLevels = 5;
    private const int MaxRoadEnemies = 8;
    /// <summary>
    /// Number of completed levels in a chapter that completes that chapter's achievement. Progress
    /// for a chapter is completed levels divided by this value, so 2 levels gives 0.667.
    /// </summary>
    private const int ChapterCompletedLevel = 3;
    /// <summary>
    /// Re-fetched from SaveGameManager on each read or write, so it always refers to the current
    /// player slot.
    /// </summary>
    private PlayerProfile profileInstance;
    private AchievementsVars achievementsInfo;
    /// <summary>
    /// Public thresholds, so they can be set from the inspector. Each one is also the divisor in
    /// the matching progress ratio, so changing a threshold rescales the reported percentage as
    /// well.
    /// </summary>
    public int m_maxHealthUpgrades = 5;
    public float m_maxDistanceWithoutHits = 1000f;
    public int m_maxWallRuns = 100;
    public int m_maxEnemiesDefeated = 500;
    public int m_maxSpentCredits = 10000;
    public float m_maxDistanceOnZipLine = 1000f;
    public int m_maxSupplyCrates = 50;
    public float m_maxDistanceFalling = 10000f;
    public float m_maxDistanceRunning = 100000f;
    public int m_maxCollectedCredits = 1000000;
    public int m_maxMeiaNamieDodges = 10;
    public float m_maxWolovskiDefeatTime = 45f;
    public ERangerRanks m_maxRankValue = ERangerRanks.ePrimeCommander;
    /// <summary>
    /// Prefix put before each specific name to form the full achievement id sent to the Social API.
    /// </summary>
    private string achievementIdName;
    /// <summary>
    /// One flag per achievement. Once true, UpdateAchievement returns early for that type, so
    /// completion is never undone except by InitializeAchievements or ReadFromProfile.
    /// </summary>
    private bool[] achievementsCompletedArray = new bool[MaxAchievements];
    /// <summary>
    /// Specific names in enum order. They are used for the uploaded id and for log output.
    /// </summary>
    private string[] achievementSpecificName = new string[] { "Ranger", "WhiteMarket", "WelcomeToTheJungle", "Outlandish", "RangerElite", "Tank", "WreckingBall", "EverythingCounts", "WhyRun", "MoreShinnies", "RangerReflex", "IphitosCollector", "PoisonHeart", "VerticalRunner", "HardGrip", "LightningReflexes", "BigSpender", "HangInThere", "Freelancer", "BaseJumper", "Explorer", "IronMan", "Millionaire", "Historian", "AccessDenied", "SwiftLikeTheWind", "ThickSkinned", "HastyRecruit", "Ghost", "PrimeCommander" };

    /// <summary>
    /// Sets the id prefix before any upload can build an id, then clears all state. Saved progress
    /// is loaded only when ReadFromProfile is called afterwards.
    /// </summary>
    private void Start() {
        Debug.Log("AchievementManager - Start");
        UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
        achievementIdName = "com.sellaria.AfterEarth.";
        Debug.Log("AchievementManager - reported id name: " + achievementIdName);
        InitializeAchievements();
    }

    /// <summary>
    /// Returns every counter to its starting state and marks all achievements incomplete. Nothing
    /// is written to the profile here.
    /// </summary>
    public void InitializeAchievements() {
        Debug.Log("AchievementManager - InitializeAchievements");
        achievementsInfo.Initialize();
        for (int i = 0; i < MaxAchievements; i++) {
            achievementsCompletedArray[i] = false;
        }
    }

    /// <summary>
    /// Asks Game Center to clear the reported achievements for the signed-in user. Local counters
    /// and the profile are left as they are.
    /// </summary>
    public void ResetAllAchievements() {
        if (!Social.localUser.authenticated) {
            Debug.Log("AchievementManager - ResetAllAchievements, local user not authenticated");
            return;
        }
        Debug.Log("AchievementManager - ResetAllAchievements");
        // The callback runs asynchronously. It only logs whether the reset succeeded.
        GameCenterPlatform.ResetAllAchievements((bool resetResult) => {
            Debug.Log((!resetResult) ? "ResetAllAchievements failed." : "ResetAllAchievements done.");
        });
    }

    /// <summary>
    /// Copies saved counters from the current player slot into achievementsInfo, replacing whatever
    /// InitializeAchievements set. The scavenger counter, the zip-line challenge windows and the
    /// other per-level trackers are not loaded here and keep their current values.
    /// </summary>
    public void ReadFromProfile() {
        Debug.Log("AchievementManager - ReadFromProfile");
        profileInstance = SaveGameManager.Instance.PlayerSlot;
        achievementsInfo.healthUpgrades = profileInstance.GetUpgradeLevel(Upgrade.EType.SmallHealth);
        achievementsInfo.glideJumpUpgrades.currentValue = profileInstance.GetUpgradeLevel(Upgrade.EType.GlideJump);
        achievementsInfo.slideRollUpgrades.currentValue = profileInstance.GetUpgradeLevel(Upgrade.EType.SlideRoll);
        achievementsInfo.dropzoneUpgrades.currentValue = profileInstance.GetUpgradeLevel(Upgrade.EType.DropZoneUpgrade);
        // Credits spent are found as lifetime credits minus the current balance. For example, 5000
        // collected with 1200 left gives 3800.
        achievementsInfo.creditsUsedInStore = (int)(profileInstance.TotalCreditsCollected - profileInstance.CreditsAmount);
        achievementsInfo.distanceRunning = profileInstance.TotalDistance;
        achievementsInfo.creditsCollected = (int)profileInstance.TotalCreditsCollected;
        achievementsInfo.currentLevelChapter1 = profileInstance.CompleteLevelsChapter1;
        achievementsInfo.currentLevelChapter2 = profileInstance.CompleteLevelsChapter2;
        achievementsInfo.currentLevelChapter3 = profileInstance.CompleteLevelsChapter3;
        achievementsInfo.currentLevelChapter4 = profileInstance.CompleteLevelsChapter4;
        achievementsInfo.currentLevelChapter5 = profileInstance.CompleteLevelsChapter5;
        achievementsInfo.roadEnemiesBitList = (uint)profileInstance.RoadEnemiesBitList;
        achievementsInfo.wallRuns = profileInstance.WallRuns;
        achievementsInfo.enemiesWithCutlass = profileInstance.EnemiesWithCutlass;
        achievementsInfo.distanceOnZipLine = profileInstance.DistanceOnZipLine;
        achievementsInfo.freeSupplyCrates = profileInstance.FreeSupplyCrates;
        achievementsInfo.distanceFalling = profileInstance.DistanceFalling;
        achievementsInfo.hiddenLevelsBitList = (uint)profileInstance.HiddenLevelsBitList;
        achievementsInfo.historyCardsBitList = 0u;
        // Character i of the saved history string is '1' when card i is held, and becomes bit i.
        // The string must hold at least 32 characters.
        for (int i = 0; i < MaxHistoryCards; i++) {
            if (profileInstance.HistoryCards[i] == '1') {
                // The & 31 keeps the shift within the 32 bits of the uint.
                achievementsInfo.historyCardsBitList |= (uint)(1 << (i & 31));
            }
        }
        // The rank enum is stored as its integer value, so PrimeCommander progress is this value
        // divided by the integer value of m_maxRankValue.
        achievementsInfo.currentRank = (int)profileInstance.Rank;
        // Rebuilds the completion flags from the saved string. Any character other than '1' counts
        // as incomplete.
        for (int j = 0; j < MaxAchievements; j++) {
            if (profileInstance.AchievementsCompleted[j] == '1') {
                achievementsCompletedArray[j] = true;
            } else {
                achievementsCompletedArray[j] = false;
            }
        }
    }

    /// <summary>
    /// Writes back to the profile only the counter that belongs to aType. Types without a case
    /// here, such as Tank or RangerReflex, persist nothing except their completion flag.
    /// </summary>
    private void UpdateProfileInfo(EAchievementType aType, bool achievementCompleted) {
        int index = (int)aType;
        // Re-fetched so the write goes to whichever slot is current now, not the one cached by
        // ReadFromProfile.
        profileInstance = SaveGameManager.Instance.PlayerSlot;
        switch (aType) {
        case EAchievementType.Ranger:
            profileInstance.CompleteLevelsChapter1 = achievementsInfo.currentLevelChapter1;
            break;
        case EAchievementType.WhiteMarket:
            profileInstance.CompleteLevelsChapter2 = achievementsInfo.currentLevelChapter2;
            break;
        case EAchievementType.WelcomeToTheJungle:
            profileInstance.CompleteLevelsChapter3 = achievementsInfo.currentLevelChapter3;
            break;
        case EAchievementType.Outlandish:
            profileInstance.CompleteLevelsChapter4 = achievementsInfo.currentLevelChapter4;
            break;
        case EAchievementType.RangerElite:
            profileInstance.CompleteLevelsChapter5 = achievementsInfo.currentLevelChapter5;
            break;
        case EAchievementType.WreckingBall:
            profileInstance.RoadEnemiesBitList = (int)achievementsInfo.roadEnemiesBitList;
            break;
        case EAchievementType.VerticalRunner:
            profileInstance.WallRuns = achievementsInfo.wallRuns;
            break;
        case EAchievementType.HardGrip:
            profileInstance.EnemiesWithCutlass = achievementsInfo.enemiesWithCutlass;
            break;
        case EAchievementType.HangInThere:
            profileInstance.DistanceOnZipLine = achievementsInfo.distanceOnZipLine;
            break;
        case EAchievementType.Freelancer:
            profileInstance.FreeSupplyCrates = achievementsInfo.freeSupplyCrates;
            break;
        case EAchievementType.BaseJumper:
            profileInstance.DistanceFalling = achievementsInfo.distanceFalling;
            break;
        case EAchievementType.Explorer:
            profileInstance.HiddenLevelsBitList = (int)achievementsInfo.hiddenLevelsBitList;
            break;
        case EAchievementType.Historian: {
            // Remove followed by Insert replaces one character in place, so the string length
            // stays the same. The string must hold at least 32 characters.
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(profileInstance.HistoryCards, MaxHistoryCards);
            for (int card = 0; card < MaxHistoryCards; card++) {
                stringBuilder.Remove(card, 1);
                // For card 31 the int shift gives a negative number, and the cast to uint turns it
                // into the top bit.
                uint cardMask = (uint)(1 << card);
                if ((achievementsInfo.historyCardsBitList & cardMask) != 0) {
                    stringBuilder.Insert(card, '1');
                } else {
                    stringBuilder.Insert(card, '0');
                }
            }
            profileInstance.HistoryCards = stringBuilder.ToString();
            break;
        }
        default:
            break;
        }
        // Only completion updates the completion string. The character written comes from the
        // flag, which is true whenever achievementCompleted is true, so this writes '1'. The saved
        // string must be at least as long as index + 1, or Remove throws.
        if (achievementCompleted) {
            System.Text.StringBuilder completedBuilder = new System.Text.StringBuilder(profileInstance.AchievementsCompleted, MaxAchievements);
            completedBuilder.Remove(index, 1);
            if (achievementsCompletedArray[index]) {
                completedBuilder.Insert(index, '1');
            } else {
                completedBuilder.Insert(index, '0');
            }
            profileInstance.AchievementsCompleted = completedBuilder.ToString();
            Debug.Log("UpdateProfileInfo: achievement " + achievementSpecificName[index]);
        }
    }

    /// <summary>
    /// Completion handler for Social.ReportProgress. It only logs the result, so a failed report is
    /// not retried.
    /// </summary>
    private void GenericAchievementCallback(bool success) {
        if (success) {
            Debug.Log("GenericAchievementCallback >> success");
        } else {
            Debug.Log("GenericAchievementCallback >> failed");
        }
    }

    /// <summary>
    /// Sends the state of every achievement in enum order. Completed ones go at 100 percent. Others
    /// go only when their progress ratio is above zero. Types whose progress is not computed
    /// (event-driven challenges) report nothing until they complete.
    /// </summary>
    public void UploadAllAchievements() {
        if (!Social.localUser.authenticated) {
            Debug.Log("AchievementManager - UploadAllAchievements, local user not authenticated");
            return;
        }
        Debug.Log("AchievementManager - UploadAllAchievements");
        for (int i = 0; i < MaxAchievements; i++) {
            EAchievementType eAchievementType = (EAchievementType)i;
            if (achievementsCompletedArray[i]) {
                Debug.Log("UploadAllAchievements> Report achievement completed: " + eAchievementType);
                UploadAchievement(eAchievementType);
            } else {
                // The ratio becomes a percentage held between 1 and 99. For example, 0.004 gives
                // 0.4 percent and is sent as 1. A ratio of 1.2 on an incomplete achievement gives
                // 120, which is logged and sent as 99, so an incomplete achievement is never shown
                // as finished.
                float achievementProgress = GetAchievementProgress(eAchievementType);
                if (achievementProgress > 0f) {
                    achievementProgress *= 100f;
                    if (achievementProgress < 1f) {
                        achievementProgress = 1f;
                    }
                    else if (achievementProgress >= 100f) {
                        Debug.Log("UploadAllAchievements> Progress error for achievement: " + achievementSpecificName[i] + " (" + achievementProgress + "%)");
                        achievementProgress = 99f;
                    }
                    Debug.Log("UploadAllAchievements> Report achievement progress(" + achievementProgress + "): " + eAchievementType);
                    UploadAchievement(eAchievementType, achievementProgress);
                }
            }
        }
    }

    /// <summary>
    /// Builds the full id from the prefix and the specific name, then reports the percentage.
    /// Values above 100 are limited to 100, and the default of 100 marks the achievement complete.
    /// </summary>
    private void UploadAchievement(EAchievementType aType, float progress = 100f) {
        int index = (int)aType;
        if (progress >= 100f) {
            progress = 100f;
        }
        double percentComplete = (double)progress;
        Social.ReportProgress(achievementIdName + achievementSpecificName[index], percentComplete, GenericAchievementCallback);
    }

    /// <summary>
    /// Main entry point for gameplay events. intValue and floatValue mean different things per
    /// type: an absolute level or count, a one-based bit number, an increment, or a value compared
    /// for equality. For types with challenge windows, eventValue chooses between opening the
    /// window, counting toward it, and closing it to be judged.
    /// </summary>
    public void UpdateAchievement(EAchievementType aType, EAchievementEvent eventValue = EAchievementEvent.DefaultEvent, int intValue = 0, float floatValue = 0f) {
        int index = (int)aType;
        // Returns for completed achievements before any counter changes or any profile write, so
        // repeated events after completion have no effect.
        if (achievementsCompletedArray[index]) {
            return;
        }
        // Counter value before this event. It is used to work out the old percentage, so an upload
        // happens only when the visible percentage changes.
        float oldValue = 0f;
        bool achievementCompleted = false;
        switch (aType) {
        case EAchievementType.Ranger:
            oldValue = achievementsInfo.currentLevelChapter1;
            // Chapter progress only rises. Reporting level 1 after level 2 keeps 2.
            if (intValue > achievementsInfo.currentLevelChapter1) {
                achievementsInfo.currentLevelChapter1 = intValue;
            }
            if (achievementsInfo.currentLevelChapter1 >= ChapterCompletedLevel) {
                achievementsCompletedArray[index] = true;
            }
            break;
        case EAchievementType.WhiteMarket:
            oldValue = achievementsInfo.currentLevelChapter2;
            if (intValue > achievementsInfo.currentLevelChapter2) {
                achievementsInfo.currentLevelChapter2 = intValue;
            }
            if (achievementsInfo.currentLevelChapter2 >= ChapterCompletedLevel) {
                achievementsCompletedArray[index] = true;
            }
            break;
        case EAchievementType.WelcomeToTheJungle:
            oldValue = achievementsInfo.currentLevelChapter3;
            if (intValue > achievementsInfo.currentLevelChapter3) {
                achievementsInfo.currentLevelChapter3 = intValue;
            }
            if (achievementsInfo.currentLevelChapter3 >= ChapterCompletedLevel) {
                achievementsCompletedArray[index] = true;
            }
            break;
        case EAchievementType.Outlandish:
            oldValue = achievementsInfo.currentLevelChapter4;
            if (intValue > achievementsInfo.currentLevelChapter4) {
                achievementsInfo.currentLevelChapter4 = intValue;
            }
            if (achievementsInfo.currentLevelChapter4 >= ChapterCompletedLevel) {
                achievementsCompletedArray[index] = true;
            }
            break;
        case EAchievementType.RangerElite:
            oldValue = achievementsInfo.currentLevelChapter5;
            if (intValue > achievementsInfo.currentLevelChapter5) {
                achievementsInfo.currentLevelChapter5 = intValue;
            }
            if (achievementsInfo.currentLevelChapter5 >= ChapterCompletedLevel) {
                achievementsCompletedArray[index] = true;
            }
            break;
        case EAchievementType.Tank:
            // Tank, Millionaire, PrimeCommander and the upgrade counters take intValue as the new
            // absolute value, not an increment, so a smaller value lowers the counter.
            oldValue = achievementsInfo.healthUpgrades;
            achievementsInfo.healthUpgrades = intValue;
            if (achievementsInfo.healthUpgrades >= m_maxHealthUpgrades) {
                achievementsCompletedArray[index] = true;
            }
            break;
        case EAchievementType.WreckingBall:
            // Old progress for bit lists is the number of bits set, matching how
            // GetAchievementProgress measures them.
            oldValue = CountBits(achievementsInfo.roadEnemiesBitList);
            // Values outside 1 to 8 are ignored. Enemy 3, for example, sets bit 2, the value 4.
            if (intValue >= 1 && intValue <= MaxRoadEnemies) {
                achievementsInfo.roadEnemiesBitList |= (uint)(1 << ((intValue - 1) & 31));
                if (achievementsInfo.roadEnemiesBitList == 255) {
                    achievementsCompletedArray[index] = true;
                }
            }
            break;
        case EAchievementType.EverythingCounts:
            // The event picks which of the two upgrades intValue belongs to. Any event other than
            // the glide-jump one is applied to slide roll. Both upgrades must reach their target
            // of 1.
            if (eventValue == EAchievementEvent.EverythingCountsGlideJump) {
                achievementsInfo.glideJumpUpgrades.currentValue = intValue;
            } else {
                achievementsInfo.slideRollUpgrades.currentValue = intValue;
            }
            if (achievementsInfo.glideJumpUpgrades.currentValue >= achievementsInfo.glideJumpUpgrades.maxValue && achievementsInfo.slideRollUpgrades.currentValue >= achievementsInfo.slideRollUpgrades.maxValue) {
                achievementsCompletedArray[index] = true;
            }
            break;
        case EAchievementType.WhyRun:
            achievementsInfo.dropzoneUpgrades.currentValue = intValue;
            if (achievementsInfo.dropzoneUpgrades.currentValue >= achievementsInfo.dropzoneUpgrades.maxValue) {
                achievementsCompletedArray[index] = true;
            }
            break;
        case EAchievementType.MoreShinnies:
            achievementsInfo.scavengerUpgrades.currentValue = intValue;
            if (achievementsInfo.scavengerUpgrades.currentValue >= achievementsInfo.scavengerUpgrades.maxValue) {
                achievementsCompletedArray[index] = true;
            }
            break;
        case EAchievementType.RangerReflex:
            // Distance accumulates from floatValue until the reset event sets it back to zero.
            // Reaching 1000 with the default threshold completes the achievement, no matter how
            // many updates it took.
            if (eventValue == EAchievementEvent.RangerReflexResetDistance) {
                achievementsInfo.runDistanceWithoutHits = 0f;
            } else {
                achievementsInfo.runDistanceWithoutHits += floatValue;
            }
            if (achievementsInfo.runDistanceWithoutHits >= m_maxDistanceWithoutHits) {
                achievementsCompletedArray[index] = true;
            }
            break;
        case EAchievementType.IphitosCollector:
            // The reset event opens the window and zeroes both counts. Create events add to the
            // total available and get events add to the total picked up, but only while the window
            // is open. Any other event closes the window and judges it.
            if (eventValue == EAchievementEvent.IphitosCollectorResetCredits) {
                achievementsInfo.checkCreditsInLevel2Chapter4 = true;
                achievementsInfo.creditsInLevel2Chapter4.maxValue = 0;
                achievementsInfo.creditsInLevel2Chapter4.currentValue = 0;
            } else if (eventValue == EAchievementEvent.IphitosCollectorCreateCredit) {
                if (achievementsInfo.checkCreditsInLevel2Chapter4) {
                    achievementsInfo.creditsInLevel2Chapter4.maxValue += intValue;
                }
            } else if (eventValue == EAchievementEvent.IphitosCollectorGetCredit) {
                if (achievementsInfo.checkCreditsInLevel2Chapter4) {
                    achievementsInfo.creditsInLevel2Chapter4.currentValue += intValue;
                }
            } else {
                // Collecting at least as many as were created completes the achievement. For
                // example, 38 of 40 fails and logs. If no credits were created, 0 of 0 passes.
                achievementsInfo.checkCreditsInLevel2Chapter4 = false;
                if (achievementsInfo.creditsInLevel2Chapter4.currentValue >= achievementsInfo.creditsInLevel2Chapter4.maxValue) {
                    achievementsCompletedArray[index] = true;
                } else {
                    Debug.Log("Achievement: " + aType + " failed (credits: " + achievementsInfo.creditsInLevel2Chapter4.currentValue + " of: " + achievementsInfo.creditsInLevel2Chapter4.maxValue + ")");
                }
            }
            break;
        case EAchievementType.PoisonHeart:
            // PoisonHeart and Ghost complete on any call, with no condition checked.
            achievementsCompletedArray[index] = true;
            break;
        case EAchievementType.VerticalRunner:
            oldValue = achievementsInfo.wallRuns;
            // VerticalRunner, HardGrip and Freelancer count one per call and ignore intValue.
            achievementsInfo.wallRuns++;
            if (achievementsInfo.wallRuns >= m_maxWallRuns) {
                achievementsCompletedArray[index] = true;
            }
            break;
        case EAchievementType.HardGrip:
            oldValue = achievementsInfo.enemiesWithCutlass;
            achievementsInfo.enemiesWithCutlass++;
            if (achievementsInfo.enemiesWithCutlass >= m_maxEnemiesDefeated) {
                achievementsCompletedArray[index] = true;
            }
            break;
        case EAchievementType.LightningReflexes:
            // The reset event opens the window and clears the damage flag. A damage event sets the
            // flag only while the window is open. Any other event closes the window, and it passes
            // only if no damage was recorded.
            if (eventValue == EAchievementEvent.LightningReflexesResetDamage) {
                achievementsInfo.checkDroidSequenceDamage = true;
                achievementsInfo.droidSequenceDamage = false;
            } else if (eventValue == EAchievementEvent.LightningReflexesDamage) {
                if (achievementsInfo.checkDroidSequenceDamage) {
                    achievementsInfo.droidSequenceDamage = true;
                }
            } else {
                achievementsInfo.checkDroidSequenceDamage = false;
                if (!achievementsInfo.droidSequenceDamage) {
                    achievementsCompletedArray[index] = true;
                } else {
                    Debug.Log("Achievement: " + aType + " failed");
                }
            }
            break;
        case EAchievementType.BigSpender:
            // Adds intValue to the spent credits loaded by ReadFromProfile. Once the total reaches
            // 10000 with the default threshold, the achievement completes.
            oldValue = achievementsInfo.creditsUsedInStore;
            achievementsInfo.creditsUsedInStore += intValue;
            if (achievementsInfo.creditsUsedInStore >= m_maxSpentCredits) {
                achievementsCompletedArray[index] = true;
            }
            break;
        case EAchievementType.HangInThere:
            oldValue = achievementsInfo.distanceOnZipLine;
            achievementsInfo.distanceOnZipLine += floatValue;
            if (achievementsInfo.distanceOnZipLine >= m_maxDistanceOnZipLine) {
                achievementsCompletedArray[index] = true;
            }
            break;
        case EAchievementType.Freelancer:
            oldValue = achievementsInfo.freeSupplyCrates;
            achievementsInfo.freeSupplyCrates++;
            if (achievementsInfo.freeSupplyCrates >= m_maxSupplyCrates) {
                achievementsCompletedArray[index] = true;
            }
            break;
        case EAchievementType.BaseJumper:
            oldValue = achievementsInfo.distanceFalling;
            achievementsInfo.distanceFalling += floatValue;
            if (achievementsInfo.distanceFalling >= m_maxDistanceFalling) {
                achievementsCompletedArray[index] = true;
            }
            break;
        case EAchievementType.Explorer:
            // Hidden level n (1 to 5) sets bit n-1. All five give 31.
            oldValue = CountBits(achievementsInfo.hiddenLevelsBitList);
            if (intValue >= 1 && intValue <= MaxHiddenLevels) {
                achievementsInfo.hiddenLevelsBitList |= (uint)(1 << ((intValue - 1) & 31));
                if (achievementsInfo.hiddenLevelsBitList == 31) {
                    achievementsCompletedArray[index] = true;
                }
            }
            break;
        case EAchievementType.IronMan:
            oldValue = achievementsInfo.distanceRunning;
            achievementsInfo.distanceRunning += floatValue;
            if (achievementsInfo.distanceRunning >= m_maxDistanceRunning) {
                achievementsCompletedArray[index] = true;
            }
            break;
        case EAchievementType.Millionaire:
            oldValue = achievementsInfo.creditsCollected;
            // intValue is taken as the lifetime credit total, not the amount just earned.
            achievementsInfo.creditsCollected = intValue;
            if (achievementsInfo.creditsCollected >= m_maxCollectedCredits) {
                achievementsCompletedArray[index] = true;
            }
            break;
        case EAchievementType.Historian:
            oldValue = CountBits(achievementsInfo.historyCardsBitList);
            if (intValue >= 1 && intValue <= MaxHistoryCards) {
                // Card n (1 to 32) sets bit n-1, matching the zero-based layout that
                // ReadFromProfile uses.
                achievementsInfo.historyCardsBitList |= (uint)(1 << ((intValue - 1) & 31));
                // Completion needs all 32 bits, so uint.MaxValue.
                if (achievementsInfo.historyCardsBitList == uint.MaxValue) {
                    achievementsCompletedArray[index] = true;
                }
            }
            break;
        case EAchievementType.AccessDenied:
            // Counts dodges only between the reset event and the closing event. At close, 10 or
            // more dodges with the default threshold completes the achievement; fewer logs the
            // shortfall.
            if (eventValue == EAchievementEvent.AccessDeniedResetDodgeCount) {
                achievementsInfo.checkMeiaNamieDodges = true;
                achievementsInfo.meiaNamieDodges = 0;
            } else if (eventValue == EAchievementEvent.AccessDeniedAddDodge) {
                if (achievementsInfo.checkMeiaNamieDodges) {
                    achievementsInfo.meiaNamieDodges++;
                }
            } else {
                // Closing clears the check flag, so later dodge events do nothing until the next
                // reset.
                achievementsInfo.checkMeiaNamieDodges = false;
                if (achievementsInfo.meiaNamieDodges >= m_maxMeiaNamieDodges) {
                    achievementsCompletedArray[index] = true;
                } else {
                    Debug.Log("Achievement: " + aType + " failed (dodges: " + achievementsInfo.meiaNamieDodges + " of: " + m_maxMeiaNamieDodges + ")");
                }
            }
            break;
        case EAchievementType.SwiftLikeTheWind:
            // Works like LightningReflexes: any damage reported while the window is open makes the
            // closing event fail. A failure here is not logged.
            if (eventValue == EAchievementEvent.SwiftLikeTheWindResetDamage) {
                achievementsInfo.checkFirstUrsaDamage = true;
                achievementsInfo.firstUrsaDamage = false;
            } else if (eventValue == EAchievementEvent.SwiftLikeTheWindDamage) {
                if (achievementsInfo.checkFirstUrsaDamage) {
                    achievementsInfo.firstUrsaDamage = true;
                }
            } else {
                achievementsInfo.checkFirstUrsaDamage = false;
                if (!achievementsInfo.firstUrsaDamage) {
                    achievementsCompletedArray[index] = true;
                }
            }
            break;
        case EAchievementType.ThickSkinned:
            // Equality, not a threshold: only an intValue equal to the stored value completes the
            // achievement.
            if (achievementsInfo.quneiFoyetLastHelth == intValue) {
                achievementsCompletedArray[index] = true;
            }
            break;
        case EAchievementType.HastyRecruit:
            // Time accumulates from floatValue while the window is open. At close, the total must
            // be strictly below the limit, so with the default of 45 a time of 44.9 passes and
            // 45.0 fails.
            if (eventValue == EAchievementEvent.HastyRecruitResetTime) {
                achievementsInfo.checkWolovskiDefeatTime = true;
                achievementsInfo.wolovskiDefeatTime = 0f;
            } else if (eventValue == EAchievementEvent.HastyRecruitAddTime) {
                if (achievementsInfo.checkWolovskiDefeatTime) {
                    achievementsInfo.wolovskiDefeatTime += floatValue;
                }
            } else {
                achievementsInfo.checkWolovskiDefeatTime = false;
                // Closing without a reset event compares whatever time is left from the last
                // window.
                if (achievementsInfo.wolovskiDefeatTime < m_maxWolovskiDefeatTime) {
                    achievementsCompletedArray[index] = true;
                } else {
                    Debug.Log("Achievement: " + aType + " failed (time: " + achievementsInfo.wolovskiDefeatTime + " max: " + m_maxWolovskiDefeatTime + ")");
                }
            }
            break;
        case EAchievementType.Ghost:
            achievementsCompletedArray[index] = true;
            break;
        case EAchievementType.PrimeCommander:
            oldValue = achievementsInfo.currentRank;
            // Completes once the rank's integer value reaches that of m_maxRankValue.
            achievementsInfo.currentRank = intValue;
            if (achievementsInfo.currentRank >= (int)m_maxRankValue) {
                achievementsCompletedArray[index] = true;
            }
            break;
        default:
            break;
        }
        // Completion triggers an immediate upload when a user is signed in. If not, the flag and
        // the profile still record it, and UploadAllAchievements can send it later.
        if (achievementsCompletedArray[index]) {
            Debug.Log("UpdateAchievement: " + achievementSpecificName[index]);
            achievementCompleted = true;
            if (Social.localUser.authenticated) {
                Debug.Log("UpdateAchievement> Try to upload achievement completed: " + achievementSpecificName[index]);
                UploadAchievement(aType);
            }
        } else if (Social.localUser.authenticated) {
            // Incomplete achievements upload partial progress only when the ratio is above zero,
            // so the event-driven types send nothing here.
            float progress = GetAchievementProgress(aType);
            if (progress > 0f) {
                // The old and new ratios become percentages and are floored, so uploads happen
                // only when the whole percentage goes up.
                float achievementOldProgress = GetAchievementOldProgress(aType, oldValue);
                progress *= 100f;
                achievementOldProgress *= 100f;
                int progressPercent = Mathf.FloorToInt(progress);
                int oldProgressPercent = Mathf.FloorToInt(achievementOldProgress);
                // An upload happens on the first move away from zero, or when the floored
                // percentage rises, except for the step from 0 to 1. That step is skipped because
                // the first upload was already rounded up to 1. Tracing IronMan at 100000: 500
                // gives 0.5 percent and sends 1; 700 sends nothing; 1000 gives 1 and is skipped;
                // 2000 gives 2 and sends 2.
                if ((achievementOldProgress == 0f && progress > 0f) || (progressPercent > oldProgressPercent && (oldProgressPercent != 0 || progressPercent != 1))) {
                    // Same 1 to 99 limits as UploadAllAchievements, so an incomplete achievement
                    // never reports 100.
                    if (progress < 1f) {
                        progress = 1f;
                    }
                    else if (progress >= 100f) {
                        Debug.Log("UpdateAchievement> Progress error for achievement: " + achievementSpecificName[index] + " (" + progress + "%)");
                        progress = 99f;
                    }
                    Debug.Log("UpdateAchievement> Try to upload achievement progress: " + achievementSpecificName[index] + " (" + progress + "%)");
                    UploadAchievement(aType, progress);
                }
            }
        }
        // Runs on every call that gets past the early return, whether or not a user is signed in,
        // so the counter is saved to the profile even when nothing is uploaded.
        UpdateProfileInfo(aType, achievementCompleted);
    }

    /// <summary>
    /// Returns the current fraction of the goal, usually between 0 and 1. Types without a case, the
    /// event-driven challenges, return 0 and so never report partial progress. EverythingCounts
    /// reports a flat 0.5 once either upgrade has a level.
    /// </summary>
    private float GetAchievementProgress(EAchievementType aType) {
        float result = 0f;
        switch (aType) {
        case EAchievementType.Ranger:
            result = (float)achievementsInfo.currentLevelChapter1 / ChapterCompletedLevel;
            break;
        case EAchievementType.WhiteMarket:
            result = (float)achievementsInfo.currentLevelChapter2 / ChapterCompletedLevel;
            break;
        case EAchievementType.WelcomeToTheJungle:
            result = (float)achievementsInfo.currentLevelChapter3 / ChapterCompletedLevel;
            break;
        case EAchievementType.Outlandish:
            result = (float)achievementsInfo.currentLevelChapter4 / ChapterCompletedLevel;
            break;
        case EAchievementType.RangerElite:
            result = (float)achievementsInfo.currentLevelChapter5 / ChapterCompletedLevel;
            break;
        case EAchievementType.Tank:
            result = (float)achievementsInfo.healthUpgrades / m_maxHealthUpgrades;
            break;
        case EAchievementType.WreckingBall:
            result = (float)CountBits(achievementsInfo.roadEnemiesBitList) / MaxRoadEnemies;
            break;
        case EAchievementType.EverythingCounts:
            if (achievementsInfo.glideJumpUpgrades.currentValue > 0 || achievementsInfo.slideRollUpgrades.currentValue > 0) {
                result = 0.5f;
            }
            break;
        case EAchievementType.VerticalRunner:
            result = (float)achievementsInfo.wallRuns / m_maxWallRuns;
            break;
        case EAchievementType.HardGrip:
            result = (float)achievementsInfo.enemiesWithCutlass / m_maxEnemiesDefeated;
            break;
        case EAchievementType.BigSpender:
            result = (float)achievementsInfo.creditsUsedInStore / m_maxSpentCredits;
            break;
        case EAchievementType.HangInThere:
            result = achievementsInfo.distanceOnZipLine / m_maxDistanceOnZipLine;
            break;
        case EAchievementType.Freelancer:
            result = (float)achievementsInfo.freeSupplyCrates / m_maxSupplyCrates;
            break;
        case EAchievementType.BaseJumper:
            result = achievementsInfo.distanceFalling / m_maxDistanceFalling;
            break;
        case EAchievementType.Explorer:
            result = (float)CountBits(achievementsInfo.hiddenLevelsBitList) / MaxHiddenLevels;
            break;
        case EAchievementType.IronMan:
            result = achievementsInfo.distanceRunning / m_maxDistanceRunning;
            break;
        case EAchievementType.Millionaire:
            result = (float)achievementsInfo.creditsCollected / m_maxCollectedCredits;
            break;
        case EAchievementType.Historian:
            result = (float)CountBits(achievementsInfo.historyCardsBitList) / MaxHistoryCards;
            break;
        case EAchievementType.PrimeCommander:
            // Both sides become floats, so a rank halfway up the enum gives a fractional ratio,
            // not 0 from integer division.
            result = (float)achievementsInfo.currentRank / (float)m_maxRankValue;
            break;
        }
        return result;
    }

    /// <summary>
    /// Same divisors as GetAchievementProgress, applied to the value taken before the update.
    /// EverythingCounts always returns 0 here, so any change with a nonzero current ratio counts as
    /// a first move and is uploaded.
    /// </summary>
    private float GetAchievementOldProgress(EAchievementType aType, float oldValue) {
        float result = 0f;
        switch (aType) {
        case EAchievementType.Ranger:
            result = oldValue / ChapterCompletedLevel;
            break;
        case EAchievementType.WhiteMarket:
            result = oldValue / ChapterCompletedLevel;
            break;
        case EAchievementType.WelcomeToTheJungle:
            result = oldValue / ChapterCompletedLevel;
            break;
        case EAchievementType.Outlandish:
            result = oldValue / ChapterCompletedLevel;
            break;
        case EAchievementType.RangerElite:
            result = oldValue / ChapterCompletedLevel;
            break;
        case EAchievementType.Tank:
            result = oldValue / m_maxHealthUpgrades;
            break;
        case EAchievementType.WreckingBall:
            result = oldValue / MaxRoadEnemies;
            break;
        case EAchievementType.EverythingCounts:
            result = 0f;
            break;
        case EAchievementType.VerticalRunner:
            result = oldValue / m_maxWallRuns;
            break;
        case EAchievementType.HardGrip:
            result = oldValue / m_maxEnemiesDefeated;
            break;
        case EAchievementType.BigSpender:
            result = oldValue / m_maxSpentCredits;
            break;
        case EAchievementType.HangInThere:
            result = oldValue / m_maxDistanceOnZipLine;
            break;
        case EAchievementType.Freelancer:
            result = oldValue / m_maxSupplyCrates;
            break;
        case EAchievementType.BaseJumper:
            result = oldValue / m_maxDistanceFalling;
            break;
        case EAchievementType.Explorer:
            result = oldValue / MaxHiddenLevels;
            break;
        case EAchievementType.IronMan:
            result = oldValue / m_maxDistanceRunning;
            break;
        case EAchievementType.Millionaire:
            result = oldValue / m_maxCollectedCredits;
            break;
        case EAchievementType.Historian:
            result = oldValue / MaxHistoryCards;
            break;
        case EAchievementType.PrimeCommander:
            result = oldValue / (float)m_maxRankValue;
            break;
        }
        return result;
    }

    /// <summary>
    /// Counts the set bits of a 32-bit value without a loop. Each step adds neighbouring bit counts
    /// into wider fields.
    /// </summary>
    private int CountBits(uint bitsValue) {
        uint count = 0u;
        // After this step each 2-bit field holds the number of set bits in the original pair: for
        // the pair 11, 3 - 1 = 2.
        bitsValue -= (bitsValue >> 1) & 0x55555555;
        // Adds adjacent 2-bit counts into 4-bit fields, each now between 0 and 4.
        bitsValue = ((bitsValue & 0x33333333) + ((bitsValue >> 2) & 0x33333333));
        // Adds nibble pairs into byte counts, then multiplies by 0x01010101 (16843009) so the top
        // byte gathers the sum of all four bytes. The shift by 24 extracts it. For 255 the result
        // is 8.
        count = ((((bitsValue + (bitsValue >> 4)) & 0xF0F0F0F) * 16843009) >> 24);
        return (int)count;
    }
}
