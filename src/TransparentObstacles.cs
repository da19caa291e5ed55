using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fades scenery between this camera and the player to half alpha each frame and puts back the
/// recorded shader and full alpha once it stops blocking.
/// </summary>
public class TransparentObstacles : MonoBehaviour
{

    public Color bulletTimeColor;

    //场景
    private GameObject scene;

    //场景中物体与其材质的对应关系
    private Dictionary<Renderer, List<string>> dicShader;

    //场景中物体材质颜色的对应关系
    private Dictionary<Renderer, List<Color>> dicColor;

    //玩家
    private Transform player;

    //靠近隔挡物相机近距裁剪平面也会被隔挡物遮蔽
    private LayerMask mask;

    //上一次碰到的隔挡物（每次清空重新射线检测隔挡物）
    private List<Transform> lastTranObstals;

    //当前碰到的隔挡物
    private List<Transform> curTranObstals;

    //射线检测的目标，在人物模型上方一点
    private Vector3 targetPos;

    
    void Awake()
    {
        //建立场景中材质和物体的对应关系
        scene = GameObject.FindWithTag("Scene");

        dicShader = new Dictionary<Renderer, List<string>>();
        dicColor = new Dictionary<Renderer, List<Color>>();

        // Snapshot of the shared materials taken once at startup; other renderers are recorded in
        // Update when they are first faded.
        var renderers = scene.GetComponentsInChildren<Renderer>();
        foreach (var r in renderers)
        {
            var materials = r.sharedMaterials;

            var list = new List<string>();
            var colors = new List<Color>();

            for (int i = 0; i < materials.Length; i++)
            {
                //材质对应关系
                list.Add(materials[i].shader.name);

                //材质颜色对应关系，目前只支持1物体1材质
                if (materials[i].HasProperty("_Color"))
                {
                    colors.Add(materials[i].color);
                }
            }

            // Add throws on a duplicate key, so each renderer must appear only once under the
            // scene root.
            dicShader.Add(r, list);
            dicColor.Add(r, colors);
        }
    }

    void Start()
    {
        //获取玩家
        player = GameObject.FindWithTag("Player").transform;

        //射线检测玩家被咱物遮挡以实现透明功能
        mask = 1 << player.gameObject.layer;
        // The ray must pass through the player, enemies and ignore-raycast objects, so those
        // layers are excluded by inverting the mask below.
        mask |= 1 << LayerMask.NameToLayer("Ignore Raycast");
        mask |= 1 << LayerMask.NameToLayer("Enemy");
        mask = ~mask;

        curTranObstals = new List<Transform>();
        lastTranObstals = new List<Transform>();
    }

    void Update()
    {
        //清空上一次的碰撞记录
        curTranObstals.Clear();

        //当前的射线检测目标，人物高度加5的高度
        targetPos = player.transform.position;
        // Aiming 5 units above the player's position lets the ray clear the player's own collider
        // and test what hides the upper body.
        targetPos.y += 5f;

        //射线检测所有碰撞物件，在LayorMask里过滤
        RaycastHit[] hits;

        Vector3 dir = targetPos - transform.position;
        float dist = dir.magnitude;

        // The ray stops at the target point, so objects beyond the player are never faded.
        hits = Physics.RaycastAll(transform.position, dir, dist, mask);
        foreach (var h in hits)
        {
            //射线检测碰撞物件材质支持2个以上，多个材质界面后没有做批量处理汗颜
            Renderer r = h.collider.renderer;
            // An invisible blocker or trigger volume has nothing to fade.
            if (r == null)
            {
                continue;
            }
            // Outside the scene root or made after Awake: its shaders are recorded before fading.
            if (!dicShader.ContainsKey(r))
            {
                var list = new List<string>();
                foreach (var m in r.sharedMaterials)
                {
                    list.Add(m.shader.name);
                }
                dicShader.Add(r, list);
            }
            // Reading materials makes per-renderer material instances, so changing the shader here
            // leaves other objects that share the asset untouched.
            Material[] ms = r.materials;

            //多个材质
            foreach (var m in ms)
            {
                //换透明shader
                m.shader = Shader.Find("Transparent/Diffuse");

                //材质颜色Alpha设为0.5
                Color c = m.color;
                c.a = 0.5f;
                m.color = c;
            }

            //记录当前碰撞物件
            curTranObstals.Add(h.transform);
        }

        //“撤销透明”：若上次碰撞物件不是此次碰撞物件，则恢复正常
        foreach (var to in lastTranObstals)
        {
            // Still blocking this frame, so it stays transparent and is skipped.
            if (curTranObstals.Contains(to))
            {
                continue;
            }

            //取出物件中所有材质对象，注意此处mesh如果是多个meshRender，则对应材质需要修改
            Material[] ms = to.renderer.materials;
            //换回原来的材质
            List<string> shaders = dicShader[to.renderer];

            // Assumes the instance array is in the same order and length as the shared materials
            // recorded for it.
            for (int i = 0; i < ms.Length; i++)
            {
                //换回原来的材质球
                ms[i].shader = Shader.Find(shaders[i]);

                //材质颜色Alpha恢复，有的话
                if (!ms[i].HasProperty("_Color"))
                {
                    continue;
                }

                Color c = ms[i].color;
                // Alpha is forced to 1 rather than restored from the recorded colour, so a
                // material that started translucent comes back opaque.
                c.a = 1f;
                ms[i].color = c;
            }
        }

        ///记录上一次的碰撞记录，并且为下帧做准备
        lastTranObstals.Clear();
        // The list is copied, not aliased, because curTranObstals is cleared at the start of the
        // next frame.
        foreach (var to in curTranObstals)
        {
            lastTranObstals.Add(to);
        }

    }

    void StartBulletTime()
    {
    }

    void EndBulletTime()
    {
    }
}
