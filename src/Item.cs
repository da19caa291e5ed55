/*
 * Base class for pickups. Start raises the object by height and schedules its destruction. Once a
 * subclass sets adsorption, the pickup flies toward the player's spine each frame, and within one
 * unit it calls Trigger and destroys itself.
 */
using UnityEngine;

// 可拾取的物品
public class Item : MonoBehaviour
{
    protected bool adsorption = false;
    public float height = 10.0f;

    public float destroyTime = 20.0f;

    protected float speed = 50;

    private void Start()
    {
        //因为物件的轴心在中间，所以要往上调整到合理的高度
        Vector3 pos = transform.position;
        pos.y += height;
        transform.position = pos;
        // A destroyTime of zero or less keeps the item until it is collected.
        if(destroyTime > float.Epsilon)
        {
            GameObject.Destroy(gameObject, destroyTime);
        }    
    }
    protected virtual void Update()
    {
        if (adsorption == true)
        {
            Vector3 dist = MessageCenter.Instance().GetPlayerSpinePos() - transform.position;
            // At speed 50 and 60 fps each step is about 0.83 units, which is below the 1-unit
            // catch distance, so the pickup lands within range instead of stepping over it.
            transform.position += dist.normalized * speed * Time.deltaTime;

            float dis = Vector3.Distance(MessageCenter.Instance().GetPlayerSpinePos(), transform.position);
            if (dis < 1.0f)
            {
                Trigger();
                GameObject.Destroy(this.gameObject);
            }
        }
    }

    /// <summary>
    /// Returns true only for the Player tag, so subclasses that check the base result act only on
    /// the player.
    /// </summary>
    protected virtual bool OnTriggerEnter(Collider other)
    {
        if (other.tag != "Player")
        {
            return false;
        }
        return true;
    }
    protected virtual bool OnTriggerStay(Collider other)
    {
        if (other.tag != "Player")
        {
            return false;
        }


        return true;
    }
    protected virtual void Trigger()
    {

    }

    public void Clear()
    {
        GameObject.Destroy(gameObject);
    }
}
