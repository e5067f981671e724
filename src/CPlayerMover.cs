using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;

public class CPlayerMover : MonoBehaviour {
	// 플레이어를 이동 시킬 때 경로상에 있는 cell을 차례로 방문할 때 사용
	private Queue<GameObject> path;

	// 현재 플레이어가 가있는 cell의 위치
	int current_cell;
	public int CurrentCell { get { return current_cell; } }

	// 이동한 거리를 뜻함
	int command_count;
	public int CommandCount { get { return command_count; } }

	// cell's path에 준비된 cell들을 몇초동안 이동할지
	readonly float DURATION = 0.08f;

	// Transform component는 자주 접근하므로 미리 참조해놓자
	private Transform player_transform;

	// __hard coding__
	// 플레이어가 Cell에 위치할 때 Cell의 한 점에 겹치지 않게 하기위해
	// offset을 가지고 있어야 하기 때문에 참조해서 사용하자
	private List< Vector3 > offset_positions;

	private readonly float CELL_HEIGHT = 0.0f;

	// -----------------------------------

	void Start() {
		path = new Queue< GameObject >();
		current_cell = 0;
		command_count = 0;

		// offset positions 세팅 by hard coding
		offset_positions = new List<Vector3>();

		// NOTE!!! : make sure order by unique index, 0 ~ 3 ( max despite 4 players )
		// unique index assigned by CPlayer_Manager.cs
		offset_positions.Add( new Vector3( 0.0f,  0.0f, 0.0f ) );
		offset_positions.Add( new Vector3(-0.25f, 0.6f, 0.0f ) );
		offset_positions.Add( new Vector3( 0.25f, 0.6f, 0.0f ) );
		offset_positions.Add( new Vector3(-0.25f, 0.0f, 0.0f ) );

		player_transform = gameObject.transform;
	}
	
	public void reset() {
		current_cell = 0;
		command_count = 0;
	}
	
	public void clear_path() { path.Clear(); }
	public void add_path( GameObject obj ) { path.Enqueue( obj ); }

	// colortag
	public Transform show_colortag( byte player_index, bool visible_bottom_circle, bool visible_arrow, bool animation_playing ) {
		// This relies on the colortag resources being consecutive enum values starting at
		// PLAYER_COLORTAG_1.
		Transform dummy_colortag = CResourceLoader.get_loader().GameResources[ RESOURCE_TYPE.PLAYER_COLORTAG_1 + player_index ].transform;
		dummy_colortag.gameObject.SetActive( visible_bottom_circle );

		GameObject arrow = CGameUtility.find_in(dummy_colortag.gameObject, "char_roll_arrow001_bn02");
		arrow.SetActive( visible_arrow );
		if ( animation_playing )
			arrow.animation.Play(); 
		else 	
			arrow.animation.Stop();

		return dummy_colortag;
	}

	// animation
	public enum SCALE_TYPE {
		BIG = 0, SMALL,
	}
	
	public void change_arrow_scale( SCALE_TYPE type, byte player_index ) {
		Transform dummy_colortag = CResourceLoader.get_loader().GameResources[ RESOURCE_TYPE.PLAYER_COLORTAG_1 + player_index ].transform;
		
		GameObject arrow_object = CGameUtility.find_in(dummy_colortag.gameObject, "char_roll_arrow001_bn02");
		Vector3 scale = Vector3.one;
		switch( type ) {
		case SCALE_TYPE.BIG:   scale = Vector3.one; break;
		case SCALE_TYPE.SMALL: scale = Vector3.one * 0.7f; break;
		}
		arrow_object.transform.localScale = scale;
	}

	public void reserve_to_move() {
		++command_count;
	}

	public delegate void Func();

	/// <summary>
	/// The destination is stored before any animation runs, so the overlap count on the last step
	/// already includes this player at its final cell.
	/// </summary>
	public void move( bool looking_opposite, byte forward, byte player_index, int final_cell, Func end_turn_callback, Func when_pass_begin_block_callback ) {
		current_cell = final_cell;

		// 혹시 실행중인 move coroutine이 있으면 무조건 중단
		StopAllCoroutines();
		StartCoroutine( start_moving( forward, end_turn_callback, when_pass_begin_block_callback, player_index, looking_opposite ) );
	}

	private IEnumerator start_moving( byte forward, Func callback, Func when_pass_begin_block_callback, byte player_index, bool looking_opposite ) {
		// 이전 cell이 start block이었는지 확인 하기위해
		short prev_block_number = short.MaxValue;

		GameObject obj = null;
		Vector3 obj_pos = this.transform.position; // init. position with current position
		while( path.Count > 0 ) {
			// 큐에서 위치를 하나 얻어옴
			obj = path.Dequeue();

			float block_duration = DURATION;

			// 위치정보를 보관하고 있는 cell을 순서대로 이동
			short block_number = obj.GetComponent< CObjectCustomData >().index;

			// 플레이어가 붙어서 돌지 정방향인지. 정방향은 forward = 1이다
			if ( forward == 1 ) {
				// 시작지점
				if ( block_number == 0 ) {
					block_duration = 0.5f;
				}
				
				if ( prev_block_number == 0 ) {
					// This callback must be non-null whenever forward is 1 and the path leaves
					// cell 0. It runs after leaving the start cell and before moving to the next
					// one, followed by a 1 second idle pause.
					when_pass_begin_block_callback();
					CSingleton< CPlayerManager >.Instance.get_player( player_index ).play_animation( ANIMATION_TYPE.IDLE );
					yield return new WaitForSeconds( 1.0f );
					CSingleton< CPlayerManager >.Instance.get_player( player_index ).play_animation( ANIMATION_TYPE.WALKING );
				}
			}

			obj_pos = obj.transform.position;
			
			if ( path.Count <= 0 ) {
				block_duration = 0.35f;
				
				// The count includes this player, so 2 or more means at least one other player
				// shares the final cell.
				int overlap_count = this.howmany_players_on_same_position();
				if (overlap_count >= 2) {
					obj_pos = this.calc_sorted_position( obj, player_index, block_number, overlap_count );
				}

				// The moving target is hidden halfway through the last step: 0.35 * 0.5 = 0.175 s.
				StartCoroutine( CHelper.waiting_and( block_duration * 0.5f, () => {
					CSingletonMonobehaviour< CGameBoardManager >.Instance.show_movingtarget( false, Vector3.zero );
				} ) );
			}

			
			// y는 캐릭터가 서는 basline을 보정하기 위해 사용
			obj_pos.y += CELL_HEIGHT;

			// pos와 obj간의 방향벡터값 구함
			Vector3 dir = ( obj_pos - player_transform.position ).normalized;
			float distance = ( obj_pos - player_transform.position ).magnitude;
			// The step takes block_duration whatever the distance. For example, 2 units in 0.08 s
			// gives 25 units/s.
			float speed = distance / block_duration;
			float begin = Time.time;

			// 보간 경로를 계산하기 위해
			Vector3 pos = player_transform.position;

			// 부드럽게 움직이므로 LookAt()으로 방향 고정 시킴
			if (looking_opposite==true) {
				// This looks at a point behind the player, so it faces away from the direction of
				// travel while moving.
				Vector3 target_pos = dir * -1.0f + player_transform.position;
				player_transform.LookAt( target_pos );
			}
			else
				player_transform.LookAt( obj_pos );


			// Frame-sized steps can overshoot or stop short, so the position is snapped to obj_pos
			// afterwards.
			while ( Time.time - begin <= block_duration ) {
				pos += dir * speed * Time.deltaTime;
				player_transform.position = pos;
				yield return 0;
			}	
			// 보간 오차 보정
			player_transform.position = obj_pos;
			prev_block_number = block_number;
		}

		// 정방향 이동했으며 모든 경로를 도착했으며, 제일 마지막 경로가 시작지점이면
		// 이동후에 보상을 얻으므로 여기서 체크
		if (forward == 1 && prev_block_number == 0)
		{
			when_pass_begin_block_callback();
			CSingleton< CPlayerManager >.Instance.get_player( player_index ).play_animation( ANIMATION_TYPE.IDLE );
			yield return new WaitForSeconds( 1.0f );
		}

		// 현재 위치를 명시적으로 정확하게 지정해줌
		player_transform.position = obj_pos;

		CSingleton< CPlayerManager >.Instance.get_player( player_index ).play_animation( ANIMATION_TYPE.IDLE );
		
		yield return new WaitForSeconds( 0.5f );
		// This resets only after the final 0.5 s wait, so CommandCount stays nonzero for the whole
		// move.
		command_count = 0;

		// 게임상에 플레이어가 보드 가운데를 보도록 설정
		this.lookat_to_camera();
		
		// 콜백 호출
		if ( callback != null ) callback();
	}

	// @NOTE 같은 자리에 있는 캐릭터 수를 리턴하는 함수
	int howmany_players_on_same_position()
	{
		// 전체 캐릭터들 중에 "동일한 위치(캐릭터칸)에 있는 캐릭터들"만 찾아봅니다
		List<CPlayer> same_current_players = CSingleton< CPlayerManager >.Instance.get_players().FindAll( 
			player => player.GetComponent<CPlayerMover>().CurrentCell == this.current_cell );
		
		// 그 캐릭터 수를 리턴합니다. 
		// @NOTE 만약 전체 캐릭터 수가 3명이라고 가정해봅시다... 만약 이중에 2명이 같은 위치에 있다고 했을 때 이 함수의 반환값은 2일로 될 것입니다
		return same_current_players.Count;
	}

	UnityEngine.Vector3 calc_sorted_position( UnityEngine.GameObject target_object, byte player_index, short block_number, int overlap_count )
	{
		List<CPlayer> same_current_players = CSingleton< CPlayerManager >.Instance.get_players().FindAll( 
			player => player.GetComponent<CPlayerMover>().CurrentCell == this.current_cell );

		// This picks some other player on the cell. Its rotation orients the offset, and
		// offset_on_block is indexed by count minus one: 2 players use index 1.
		CPlayer current_character = same_current_players.Find ( obj => obj.PlayerIndex != player_index );
		Vector3 offset =  current_character.transform.rotation * CGameUtility.offset_on_block[overlap_count-1];

		return target_object.transform.position + offset;
	}

	UnityEngine.Vector3 calc_sorted_position( UnityEngine.GameObject target_object, byte player_index, short block_number ) {
		// Indexed by player_index, so only indices 0 to 3 are valid.
		Vector3 offset = offset_positions[ player_index ];
		
		if ( CGameUtility.is_corner_block( block_number ) == true ) {
			// Corner offsets are spread wider. For example, (-0.25, 0.6, 0) becomes (-0.3, 0.72,
			// 0).
			offset *= 1.2f;
		}
		
		// NOTE!!! y-axis depends on counter-clock rotation about z-axis quaternion value:
		// Unity use left hand rotation rule! so, it is different from algebra
		switch( CGameUtility.get_block_section( ( int )block_number ) ) {
		// Sections 2 and 3 mirror the y offset.
		case 2:
		case 3:
			offset.y *= -1.0f;
			break;
		}

		return target_object.transform.position + ( target_object.transform.rotation * offset );
	}

	public void set_position( Vector3 pos ) {
		gameObject.transform.position = pos;
	}

	// 함수가 호출된 시점에 player의 위치를 특정 위치(block_object)로 바로 이동시키고
	// 그것을 바라보도록 함
	// 즉, 괴리된 위치를 조정해줌
	public void goto_current_position() {
		GameObject block_object = CSingletonMonobehaviour< CGameBoardManager >.Instance.get_tile( LOAD_TYPE.main, ( short )current_cell );
	
		// 특정 위치 설정. 자연 스러운 이동을 만들 수 없기 때문에 위치를 직접 조정
		gameObject.transform.position = block_object.transform.position;
		Vector3 pos = gameObject.transform.position;
		CPlayer player = gameObject.GetComponent< CPlayer >();

		pos = this.calc_sorted_position( block_object, player.PlayerIndex, ( short )current_cell );
		// NOTE: no need this line but FROM DESIGNER, each player must be floating height about CELL_HEIGHT
		// so this code remain until this feature is removed
		pos.y = CELL_HEIGHT;

		// 위치값 설정해준 플레이어의 transform 컴포넌틀 이용해서 위치 이동
		// 만약 this를 사용하면 함수가 호출된 object의 transform 을 사용함
		gameObject.transform.position = pos;

		CSingleton< CPlayerManager >.Instance.get_player( player.PlayerIndex ).play_animation( ANIMATION_TYPE.IDLE );

		// 위치지정하고 바라보는 방향도 게임김에 카메라로 정해주자
		this.lookat_to_camera();
	}

	// 카메라 방향을 정해줌
	public void lookat_to_camera() {	// Camera.main은 원래 MainCamera를 리턴함
		// 플레이어가 카메라를 바라보도록 설정
		Vector3 target_pos = Camera.main.transform.position - transform.position;
		// Only the vertical difference is kept, so the look target sits at the player's height and
		// the player turns horizontally without tilting.
		target_pos.x = target_pos.z = 0;
		transform.LookAt( Camera.main.transform.position - target_pos );
	}

	public void clear_resource() {
		byte idx = gameObject.GetComponent< CPlayer >().PlayerIndex;
		show_colortag( idx, false, false, false ); // clear colortag
	}
	
	// 특정 위치에 캐릭터 세팅
	public void set_position_to(short pos) {
		current_cell = pos;
		command_count = 0;
	}
	
	public void move_by_uppercut( SKILL_TYPE skill_type, short final_cell, Func callback ) {
		// callback, when_start_is_passed
		CPlayer player = this.gameObject.GetComponent< CPlayer >();
		
		/*	NOTE: 래핑 때문에 여기도 좀 복잡하게 바뀝니다... 항상 anonymous-method 사용에 조심합시다
		 * 		변수 스코프가 diffused 됩니다.
		 */

		// callback
		bool direction = false;
		switch( skill_type )
		{
		case SKILL_TYPE.UPPERCUT:
			// The player stays hidden for the whole move and is shown again in the end-of-move
			// callback.
			player.set_visible( false );
			break;
		case SKILL_TYPE.TYPHOON:
			direction = true; // echo backward
			break;
		}

		// The closure captures this value. It stays 0 for skills other than UPPERCUT, so the stun
		// starts immediately.
		float duration_for_hit_effect = 0.0f;
		// forward is always 1, so passing the start cell pauses as in a normal move, but the pass
		// callback does nothing.
		this.move( direction, ( byte )1, 
		    player.PlayerIndex, final_cell, () => 
		{
			// 해킹임!!;
			player.set_visible( true );

			switch( skill_type ) {
			case SKILL_TYPE.UPPERCUT:
				{	// NOTE: hard coding with consciousness...
					player.play_animation( ANIMATION_TYPE.TORNADO_FALL );

					// 해킹임!!;
					duration_for_hit_effect = player.get_animation_length( ANIMATION_TYPE.TORNADO_FALL );
				}
				break;
			}

			this.StartCoroutine( CHelper.waiting_and( duration_for_hit_effect, 
			   () => {  // 기절 애니메이션을 실행함
		   			player.play_animation( ANIMATION_TYPE.SKILL_HIT_STUN );
					player.lock_available_animations( 
		            	new ANIMATION_TYPE[] { 
		               		ANIMATION_TYPE.SKILL_HIT_FLYUP, ANIMATION_TYPE.SKILL_HIT_PULL,
		               		ANIMATION_TYPE.WALKING, ANIMATION_TYPE.MYTURN,
		               		ANIMATION_TYPE.WIN, ANIMATION_TYPE.LOSE } );
					// Unlike start_moving, this calls callback without a null check, so the caller
					// must pass one.
					callback(); // 최종 콜백 호출
				} 
			) );
		}, () => 
		{
		} );
	}
}
