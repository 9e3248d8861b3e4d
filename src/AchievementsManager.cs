using UnityEngine;

/**
 * Envia los logros completos a la plataforma social
 */
public class AchievementsManager : MonoBehaviour {
    public void SubmitAchievement(AchievementName achievement) {
        Social.ReportProgress(achievement.ToString(), 100, success => Debug.Log(achievement + " reported: " + success));
    }
}
