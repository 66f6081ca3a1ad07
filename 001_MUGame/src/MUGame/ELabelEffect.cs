/*
 * The numbers are passed from Lua, so each member carries an explicit value.
 */
namespace MUGame
{
    /// <summary>
    /// The effects GameLabelWithEffects.PlayEffect plays; Lua passes them as numbers.
    /// </summary>
    public enum ELabelEffect
    {
        /// <summary>
        /// The values run from 0 to 23 without gaps. Renumbering a member or inserting one in the
        /// middle changes which effect existing Lua calls play.
        /// </summary>
        EnemyDamage = 0,
        MeDamage = 1,
        Recover = 2,
        EnemyCrit = 3,
        MeCrit = 4,
        MeImmune = 5,
        EnemyImmune = 6,
        EnemySuckUp = 7,
        MeSuckUp = 8,
        EnemyHitSide = 9,
        MeHitSide = 10,
        EnemyBlock = 11,
        MeBlock = 12,
        MeMiss = 13,
        EnemyMiss = 14,
        Exp = 15,
        EvilBattleScore = 16,
        PassiveSkill = 17,
        SystemText = 18,
        GetItems = 19,
        MoveUpForTips = 20,
        MoveUpForTipsAgain = 21,
        Scroller = 22,
        ScrollerFade = 23,
    }
}
