// The result of a rewarded ad is Unity Ads' own ShowResult (Finished, Skipped, Failed).
global using RewardResult = UnityEngine.Advertisements.ShowResult;
