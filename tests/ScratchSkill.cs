using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class ScratchSkill
{
    readonly ITestOutputHelper log;
    public ScratchSkill(ITestOutputHelper log) { this.log = log; }
    [Fact]
    public void Dbg()
    {
        TestGame.Start();
        GUIControler.GameSelectLevel = 3;
        Application.LoadLevel("loading");
        TestGame.Do("run 1", "send ButtonSkill OnClick", "send 6 OnClick", "send 6 OnClick", "run 6", "send 6 OnClick", "send ButtonSpeed OnClick", "send ButtonSpeed OnClick");
        var ec = TestGame.Find("EnemyCastle").GetComponent<EnemyAI>();
        for (int i = 0; i < 200; i++)
        {
            TestGame.Do("run 0.1");
            var units = GameObject.FindGameObjectsWithTag("Player").Select(g => g.GetComponent<EnemyAI>()).Select(e => e.name + e.froceID + "@" + (int)e.transform.position.x + "/" + e.curHp);
            log.WriteLine(i + " ec " + ec.curHp + " icons " + string.Join(",", ec.GetComponentsInChildren<GameHurtIcon>(true).Select(h => h.HurtID + ":" + h.gameObject.active)) + " " + string.Join(" ", units) + " bullets " + Engine.SceneObjects.Count(g => g.GetComponent<bulletAI>() != null));
        }
    }
}
