using UnityEngine;

public class Money : Item
{
    private float moneyNum;

    /// <summary>
    /// Rows are indexed by the current level, and columns hold the min and max coin amount. A
    /// CurLevel outside 0 to 11 throws in Awake.
    /// </summary>
    private float[,] arryProps =
    {
        { 15, 15 },
        { 15, 15 },
        {15,15},
        { 25, 25 },
        { 25, 25 },
        {25,25},
        {25,25},


        { 30, 30 },
        {30,30},
        {30,30},

        {30,30},    //ultimate
        {35,35} //defend
    };

    void Awake()
    {
        int curLevel = MessageCenter.Instance().CurLevel;
        float moneyFrom = arryProps[curLevel, 0];
        float moneyTo = arryProps[curLevel, 1];

        // The float overload of Random.Range is used, so equal bounds always give exactly that
        // amount.
        moneyNum = Random.Range(moneyFrom, moneyTo);
    }

    protected override void Trigger()
    {
        MessageCenter.Instance().EarnMoney(moneyNum, true, true);
        DataCollector.Instance().GetCoin();
    }

    protected override void Update()
    {
        base.Update();

        float dist = Vector3.Distance(MessageCenter.Instance().GetPlayerPos(), transform.position);
        // Money is not drawn by a trigger hit but once the player comes within the sphere
        // collider's radius.
        if (dist <= GetComponent<SphereCollider>().radius)
        {
            adsorption = true;
        }

    }
}
