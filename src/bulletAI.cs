/*
 * Moves a projectile with a Spine animation toward targetPosition and applies damage when it hits
 * or arrives. MoveType chooses the path: 2 stays on attacktarget and fires once its animation
 * ends, 0 flies straight at MoveSpeed and is removed after moving a screen width or height from
 * its start, and any other value follows a Bezier curve for MoveTime and then explodes. Update
 * dispatches on state: ai_move runs while moving and calls setAnimation with STATE_ATTACK on a hit
 * or arrival, then ai_attack destroys the object once that animation completes. Area damage in
 * AttackAllEnemy applies only to bullettType 1, while direct hit damage applies only to
 * bullettType 0.
 */
using Spine;
using UnityEngine;

public class bulletAI : MonoBehaviour
{
    
    public Vector3 startpoint;
    public Vector3 Midpoint;
    public Vector3 endpoint;

	public GameObject attacktarget;

    public GameObject attackObject;
	
    private SkeletonAnimation skeletonAnimation;

	public string anim_move = "Bullet";

	public string anim_attack = "Bullet";

	public int attack = 50;

	public int bullettType = 0;//  third是0   安奴是1,召唤boss是2
	public int bullettEffect = 0;//伤害类型   0无被攻击效果 1有被攻击效果
	private const int STATE_MOVE			= 0;

	private const int STATE_ATTACK			= 1;
	
	private const int DIR_LEFT				= 0;
	
	private const int DIR_RIGHT				= 1;
	
	public int MoveType = 0;

	private int state;
    private string curAnimName;

	public int dir					= DIR_LEFT;
	
	//------------------------------
	
	public float Dis = 0.0f;
	
	/// <summary>
	/// Holds the SkeletonAnimation and the collider used for every overlap test, so it must be
	/// assigned before Start.
	/// </summary>
	public GameObject core;
	
	public Vector3 targetPosition;
	
	private int FlipX = -1;
	
	public float lobHeight = 160.0f;
	
	private float lobTime = 0.7f;
	
	/// <summary>
	/// Seconds of curved flight, counted in time scaled by EnemyAI.gamespeed.
	/// </summary>
	private float MoveTime = 1.0f;
	
	public float MoveSpeed = 800.0f;
	
	/// <summary>
	/// Four-float scratch arrays refilled by CTools.BoundtoBox before each CTools.isCon test and
	/// reused between calls.
	/// </summary>
	private float[] box1 = new float[4];
	
	private float[] box2 = new float[4];
	
	public bool startMove = false;
	
	public AudioClip[] BulletEffect; 
	
	private Bezier myBezier;
	
	private GameEffectAudioControl EffectAudioControler;
	
	private Vector3 PrePosition;//初始位置
	public bool IsSkill = false;
    /// <summary>
    /// Set on the first overlap with attacktarget so a direct hit is applied once per bullet.
    /// </summary>
    private bool isattackok = false;
    private Vector3 velocity = Vector3.zero;
    /// <summary>
    /// Accumulates deltaTime times gamespeed and is clamped to MoveTime when the curve end is
    /// reached.
    /// </summary>
    private float BezierTime = 0;//贝塞尔曲线的变化值
    // Use this for initialization
	void Start ()
	{
		skeletonAnimation = core.GetComponent<SkeletonAnimation>();
		
		if (IsSkill) {
			// Skill bullets always use the animation named Walk2 instead of anim_move.
			setAnimation (STATE_MOVE, "Walk2", true);
		}else {
			setAnimation (STATE_MOVE, anim_move, true);
		}
		
		EffectAudioControler = Camera.mainCamera.GetComponentInChildren<GameEffectAudioControl>(); 
		
		PrePosition = transform.position;
		
		if (bullettType==1) {
			// Type 1 bullets aim 50 units below the given target point; this lowered point is also
			// used for the path built below.
			targetPosition = CTools.getVector3(targetPosition.x,targetPosition.y-50,targetPosition.z);
		}
		
		if (MoveType==0) {
			getSpeed (transform.position ,targetPosition);
			float a = targetPosition.x -transform.position.x;
			float b = targetPosition.y - transform.position.y;
			// Atan of the slope only yields -90 to 90 degrees: dx 300, dy 300 gives 45, and dx
			// -300, dy 300 gives -45.
			float rotate = Mathf.Atan(b/a)/Mathf.PI*180;
			transform.rotation = Quaternion.Euler(0,0,rotate);
			
		}
		float x2 = transform.position.x+(targetPosition.x-transform.position.x)/3;
		float y2 = transform.position.y+260;
		float z2 = transform.position.z+(targetPosition.z-transform.position.z)/3;
		// Both inner control points are the same point, a third of the way to the target and 260
		// above the start; from (0,0,0) to (600,0,0) that is (200,260,0). The curve is built for
		// every MoveType but only followed by the curved path.
		myBezier = new Bezier(transform.position ,CTools.getVector3(x2,y2,z2),CTools.getVector3(x2,y2,z2) ,CTools.getVector3(targetPosition.x ,targetPosition.y ,targetPosition.z));
	}
	 
	// Update is called once per frame
	void Update ()
	{
		if (startMove) {
			startMove = false;			
		}
		
		if (dir == DIR_LEFT) {		
			// Dir is applied every frame, so changing it after Start still flips the skeleton.
			skeletonAnimation.skeleton.FlipX = true;
			FlipX = -1;
		}else if (dir == DIR_RIGHT) {
			FlipX = 1;
			skeletonAnimation.skeleton.FlipX = false;
		}
		
		switch ( state )
		{
		case STATE_ATTACK:
			ai_attack();
			break;
		case STATE_MOVE:
			ai_move ();
			break;	// end case STATE_MOVE
		}
	}
	
	void CleanUp ()
	{
		attacktarget = null;
		Destroy (gameObject);
	}
	
	void ai_attack ()
	{
		if (bullettType==1) {
			// Type 1 bullets are levelled to zero rotation while their attack animation plays.
			transform.rotation = Quaternion.Euler(0,0,0);
		}
		if (testPlayerOver()) 
		{
            isattackok = false;
			Destroy (gameObject);
			return;
		}
	}
	
    //爆炸伤害
	void AttackAllEnemy (int HurtId )
	{
		// Nothing happens unless attacktarget is set. Each Player-tagged object with EnemyAI is
		// hit if it shares attacktarget's froceID, its collider box overlaps core's, it is alive
		// and attackable, and its defence is below attack. Damage is attack minus defence, so 50
		// against 20 deals 30; killed targets get setdie and cleartarget, survivors get sethurt
		// with HurtId only when HurtId is not -1 and bullettEffect is 1.
		if (bullettType==1) {//安努技能
			
			if (attacktarget != null) {
				foreach(GameObject e in GameObject.FindGameObjectsWithTag("Player"))   
				{
					EnemyAI tEnemyAI = e.GetComponent<EnemyAI>();
					

					EnemyAI oEnemyAI = attacktarget.GetComponent<EnemyAI>();

					
					box1 = CTools.BoundtoBox(box1,core.collider.bounds);
					box2 = CTools.BoundtoBox(box2,e.collider.bounds);
					
					if (tEnemyAI != null&&oEnemyAI.froceID==tEnemyAI.froceID&&CTools.isCon(box1,box2) &&tEnemyAI.curHp>0&&attack>tEnemyAI.defence&&
						tEnemyAI.isBeAttacked()) 
					{
						
						tEnemyAI.ReduceHP(attack-tEnemyAI.defence);
						if (tEnemyAI.curHp<=0) {
							tEnemyAI.setdie();
							tEnemyAI.cleartarget();
						}else {
							if (HurtId!=-1&&bullettEffect==1) {
								tEnemyAI.sethurt(HurtId,1.0f);
							}
						}
					}
				} 
			}
		}
		
	}
	
	void getSpeed (Vector3 point1,Vector3 point2)
	{
		// Stores the raw difference; the straight move normalises it on use.
		velocity = point2-point1;
	}
	
	void ai_move ()
	{
	 
        if (MoveType==2)
        {
            #region 固定在一个位置
             // A fixed bullet does area damage with no hurt effect when its animation ends, then
             // plays anim_attack or removes itself if that is empty; returning skips the rest of
             // the move.
             if (testPlayerOver())
                {
                    
                    AttackAllEnemy(-1);
                    if (!string.IsNullOrEmpty(anim_attack))
                    {

                        setAnimation(STATE_ATTACK, anim_attack, true);
                    }
                    else
                    {
                        CleanUp();
                    }
                    return;
                }
            #endregion
        }
        else if (MoveType == 0)
        {
            #region 子弹直线
            //只要相机视野一出，删掉子弹
            if (Mathf.Abs(PrePosition.x-transform.position.x)>=UnityEngine.Screen.width||Mathf.Abs(PrePosition.y-transform.position.y)>=Screen.height)
            {
                // CleanUp clears attacktarget before destroying the object.
                CleanUp();
                return;
            }
            #endregion
        }
        else
        {
            #region 子弹曲线
            //判断是否到达贝齐尔曲线的终点
            BezierTime += Time.deltaTime*EnemyAI.gamespeed;
            // On reaching the curve end the bullet does area damage with hurt 3, type 1 also plays
            // sound 0, and it switches to anim_attack or is removed; state then leaves STATE_MOVE
            // so ai_move stops running.
            if (BezierTime>=MoveTime)
            {
                BezierTime = MoveTime;
                //开始爆炸伤害
                AttackAllEnemy(3);
                if (bullettType == 1)
                {
                    PlayEffect3D(0);
                }
                if (!string.IsNullOrEmpty(anim_attack))
                {

                    setAnimation(STATE_ATTACK, anim_attack, true);
                }
                else
                {
                    CleanUp();
                }
                return;
            }
            #endregion
        }




		 
		if (MoveType == 2) {
            #region 需要跟随目标

			if (attacktarget!= null) {
				// Follows the target each frame only while it exists; once attacktarget is null
				// the bullet stays where it was.
				transform.position = attacktarget.transform.position;
			}

            #endregion
		}else if (MoveType==0) {
            #region 直线飞行

            // The velocity is normalised, so speed is MoveSpeed per second whatever the target
            // distance. The velocity is already a world direction, so it is not turned again by the
            // rotation set in Start.
            transform.Translate(velocity/velocity.magnitude*MoveSpeed*Time.deltaTime*EnemyAI.gamespeed, Space.World);

            #endregion
		}else {
            #region 曲线飞行
			float mypoint = BezierTime/MoveTime;
            // The heading comes from the curve point 0.01 earlier; at fraction 0.5 that is 0.49,
            // and near the start the earlier fraction is clamped to 0.
            float mypre = mypoint - 0.01f;
            if (mypre<=0)
            {
                mypre = 0;
            }
            float dx = myBezier.GetPointAtTime(mypoint).x-myBezier.GetPointAtTime(mypre).x;
            float dy = myBezier.GetPointAtTime(mypoint).y-myBezier.GetPointAtTime(mypre).y;


            float rotate = Mathf.Atan(dy/dx)/Mathf.PI*180;
            transform.rotation = Quaternion.Euler(0,0,rotate);


            // In this branch BezierTime is below MoveTime, so the fraction passed to the curve is
            // from 0 up to but not including 1.
            transform.position = myBezier.GetPointAtTime(mypoint);
            #endregion
		}
		 
		// Every MoveType tests overlap with the target, but only type 0 deals damage here: attack
		// minus defence, clearing attacktarget on a kill, otherwise sethurt 5, preceded by sethurt
		// 4 when the firing unit's AllEnemyID is 16.
		if (!isattackok&&attacktarget != null) {
			box1 = CTools.BoundtoBox(box1,core.collider.bounds);
			box2 = CTools.BoundtoBox(box2,attacktarget.collider.bounds);
			if (CTools.isCon (box1 ,box2)) {
				isattackok = true;
				EnemyAI _EnemyAI = attacktarget.GetComponent<EnemyAI>();
                if (bullettType == 0 && _EnemyAI.curHp > 0 && attack > _EnemyAI.defence && _EnemyAI.isBeAttacked())
                {

                    _EnemyAI.ReduceHP(attack - _EnemyAI.defence);

                    if (_EnemyAI.curHp <= 0)
                    {
                        _EnemyAI.setdie();
                        _EnemyAI.cleartarget();
                        attacktarget = null;
                    }
                    else
                    {
                        if (attackObject != null)
                        {
                            EnemyAI attackerAI = attackObject.GetComponent<EnemyAI>();
                            if (attackerAI != null)
                            {
                                if (attackerAI.AllEnemyID == 16)//石化
                                {
                                    _EnemyAI.sethurt(4, 0);
                                }
                            }
                        }
                        _EnemyAI.sethurt(5, 0);//普通
                    }
                    
                }

				
				// Only straight bullets switch to the attack animation on a hit; with anim_attack
				// empty they keep flying until they leave the screen range, and isattackok stops a
				// second hit.
				if (MoveType==0) {
					if (!string.IsNullOrEmpty(anim_attack))
	                {
	                    setAnimation(STATE_ATTACK, anim_attack, true);
	                }
				}
			}
		}
	}
    private void PlayEffect3D(int EffectId)
    {
        // The sound plays only when the index is within BulletEffect, effects are on, the clip is
        // set, attackObject exists and the bullet's screen x lies between 0 and Screen.width;
        // channel 14 is used when the firing unit's froceID is 0, otherwise 15.
        if (BulletEffect.Length > EffectId&&GameMusicAudioContronler.isEffectOn && 
        BulletEffect[EffectId] != null)
        {
            Vector3 screenPoint = Camera.mainCamera.WorldToScreenPoint(transform.position);
            if (attackObject!=null&&screenPoint.x>=0 && 
            screenPoint.x <=Screen.width )
            {
                if (attackObject.GetComponent<EnemyAI>().froceID==0)
                {
                    EffectAudioControler.PlayEnemyEffect(14,BulletEffect[EffectId]);
                }
                else
                {
                    EffectAudioControler.PlayEnemyEffect(15,BulletEffect[EffectId]);
                }
            }
        }
    }
	public void setAnimation (int curstate, string animName, bool loop)
	{
		state = curstate;
        curAnimName = animName;

		skeletonAnimation.skeleton.SetToSetupPose();
		skeletonAnimation.state.SetAnimation (0, animName, loop);
	}
	
	bool testPlayerOver ()
	{
		// An empty track counts as finished; otherwise the track must be the last animation set
		// here and complete.
		if (skeletonAnimation.state.GetCurrent(0) == null) {
			return true;
		}
		
		if (skeletonAnimation.state.GetCurrent(0).Animation.Name == curAnimName&& skeletonAnimation.state.GetCurrent(0).IsComplete()) 
		{
			return true;	
		}
		return false;
	}
	
	bool isCon (Bounds box1,Bounds box2)
	{
		if (box1.Intersects(box2)) {
			return true;
		}
		return false;	
	}
}
