/// <summary>
/// Nested enums for roles, background progress stages, enemy presence states, UI screens and UI
/// moves. Every enum except CurrEnemyType ends with an other member, and none sets explicit values,
/// so members number from zero.
/// </summary>
public class CustemType
{
    public enum RoleType
    {
        Player,
        Enemy,
        PlayerHQ,
        EnemyHQ,
        other,
    }

    public enum BgStateType
    {
        progress0,
        progress1,
        progress2,
        progress3,
        progress4,
        other,
    }
    public enum CurrEnemyType
    {
        has,//出动敌人
        no,//没敌人
        cin,//召唤
        cout,//退回
    }

    public enum UIType
    {
        startUI,
        upgradeUI,
        selectLeveUI,
        achieveUI,
        getmoreUI,
        startsettingUI,
        upgradesettingUI,
        gamesettingUI,
        gameUI,
        other,
    }
    public enum UIMoveType{
        directMove,
        other,
    }
}
