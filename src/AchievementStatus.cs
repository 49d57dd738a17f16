/*
 * Whether an achievement level has been reached; Locked is 0, the value read when nothing is
 * saved.
 */
namespace DalraVo.Achievement
{
    public enum AchievementStatus
    {
        Locked,
        Unlocked
    }
}
