using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A skill or item effect put on the map by PlayingGUIManager. SkillIndex is set right after it is
/// made, so the effect is applied on its first Update: 0 heals AttackTarget, 1 damages it, 2 and 11
/// freeze the enemies in radius, 3 makes AttackTarget unhurtable for duration, 4 copies AttackTarget
/// as a unit of the player's side, 5 does nothing more (the called unit ElvesCallObject is spawned by
/// PlayingGUIManager), 6, 10 and 12 damage the enemies in radius, 7 sacrifices the own AttackTarget
/// for half its max hp in mana, 9 poisons the enemies in radius once a second for duration. Then it
/// destroys itself.
/// </summary>
public class PlayerSkillAI : MonoBehaviour
{
	public int SkillIndex;
	public GameObject AttackTarget;
	public GameObject ElvesCallObject;

	public int amount = 100;		// hp healed or taken
	public float radius = 200f;		// reach in x of the area skills
	public float duration = 5f;		// seconds of freeze, shield or poison

	private initGame init;
	private bool isApplied = false;
	private float RunTimeControl;
	private float PoisonTime;

	void Start()
	{
		init = Camera.mainCamera.GetComponent<initGame>();
	}

	void Update()
	{
		if (GameManager.isGamePause || ScriptGlobleDate.ScriptIsRunning)
		{
			return;
		}
		if (!isApplied)
		{
			isApplied = true;
			ApplySkill();
			if (SkillIndex != 9)
			{
				Destroy(gameObject);
			}
			return;
		}
		// Poison: one hit each second of game time until duration has run.
		RunTimeControl += Time.deltaTime * EnemyAI.gamespeed;
		PoisonTime += Time.deltaTime * EnemyAI.gamespeed;
		if (PoisonTime >= 1f)
		{
			PoisonTime -= 1f;
			HurtAllEnemy(amount);
		}
		if (RunTimeControl >= duration)
		{
			Destroy(gameObject);
		}
	}

	void ApplySkill()
	{
		EnemyAI target = AttackTarget != null ? AttackTarget.GetComponent<EnemyAI>() : null;
		switch (SkillIndex)
		{
			case 0:
				if (target != null && target.curHp > 0)
				{
					target.curHp += amount;
					if (target.curHp > target.maxHp)
					{
						target.curHp = target.maxHp;
					}
				}
				break;
			case 1:
				if (target != null)
				{
					Hurt(target, amount);
				}
				break;
			case 2:
			case 11:
				foreach (EnemyAI e in EnemyInRadius())
				{
					e.sethurt(3, duration);
				}
				break;
			case 3:
				if (target != null && target.curHp > 0)
				{
					target.sethurt(2, duration);
				}
				break;
			case 4:
				if (target != null && target.curHp > 0)
				{
					CopyUnit();
				}
				break;
			case 6:
			case 9:
			case 10:
			case 12:
				HurtAllEnemy(amount);
				break;
			case 7:
				if (target != null && target.curHp > 0)
				{
					init.playerCastle.playerMp += target.maxHp / 2;
					target.ReduceHP(target.curHp);
					target.setdie();
					target.cleartarget();
				}
				break;
		}
	}

	/// <summary>
	/// The copy starts where the target stands, with full hp, walking the path on the player's side.
	/// </summary>
	void CopyUnit()
	{
		GameObject copy = Instantiate(AttackTarget, AttackTarget.transform.position, AttackTarget.transform.rotation) as GameObject;
		copy.transform.parent = init.GameParentPanel;
		EnemyAI copyAI = copy.GetComponent<EnemyAI>();
		copyAI.uimap = null;
		copyAI.curHp = copyAI.maxHp;
		copyAI.froceID = 0;
		copyAI.dir = 1;
		copyAI.IsInitPath = false;
		if (copyAI.hurtObject != null && copyAI.hurtObject.Length > 0 && copyAI.hurtObject[0] != null)
		{
			copyAI.hurtObject[0].active = false;
		}
		copy.SendMessage("changepath", new int[] { init.selectpath, init.startpath, init.endpath });
	}

	void HurtAllEnemy(int hp)
	{
		foreach (EnemyAI e in EnemyInRadius())
		{
			Hurt(e, hp);
		}
	}

	void Hurt(EnemyAI e, int hp)
	{
		if (e.curHp <= 0 || !e.isBeAttacked())
		{
			return;
		}
		e.ReduceHP(hp);
		if (e.curHp <= 0)
		{
			e.setdie();
			e.cleartarget();
		}
		else
		{
			e.sethurt(5, 0);
		}
	}

	/// <summary>
	/// Living AI units (froceID 1) within radius of this object in x; EnemyID 7 is never a target.
	/// </summary>
	List<EnemyAI> EnemyInRadius()
	{
		List<EnemyAI> list = new List<EnemyAI>();
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("Player"))
		{
			EnemyAI e = g.GetComponent<EnemyAI>();
			if (e != null && e.froceID == 1 && e.EnemyID != 7 && e.curHp > 0 && Mathf.Abs(g.transform.position.x - transform.position.x) <= radius)
			{
				list.Add(e);
			}
		}
		return list;
	}
}
