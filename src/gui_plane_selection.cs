/*
 * Lets the player swipe between plane models with a horizontal drag and slides the row of planes
 * to the chosen one. Update turns each drag step into an index change and writes it to
 * player_controller.s_plane_model_ix. It then starts the AlignSelectedPlane coroutine, and
 * m_moving blocks Update until that animation ends.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class gui_plane_selection : MonoBehaviour {
	public GUISkin               mySkin;
	public Transform     planes_root_trans;

	private float                m_start_mouse_pos_x;
	private int                  m_plane_ix;
	private float                m_start_local_pos_x;
	private bool                 m_moving;
	private bool                 m_wait_mouse_up;

	public virtual void Start() {
		// Shown only when the level was entered from the main menu or the debug flag forces it.
		if( gui_main_menu.s_initialized || globals.s_debug_show_plane_select_always )
			gameObject.SetActiveRecursively( true );
		else
			gameObject.SetActiveRecursively( false );
	}

	public virtual void OnGUI () {
		GUI.skin = mySkin;
	}

	public virtual void Update() {
		if( m_moving )
			return;
		m_wait_mouse_up = false;
		if( Input.GetMouseButtonDown( 0 ) ) {
			m_start_mouse_pos_x = Input.mousePosition.x;
		}
		if( Input.GetMouseButton( 0 ) ) {		
			float diff = Input.mousePosition.x - m_start_mouse_pos_x;
			// Each drag of more than 40 pixels moves one plane, and the reference point resets so
			// a long drag steps repeatedly. Dragging right increments and dragging left
			// decrements, clamped to the list bounds.
			if( Mathf.Abs( diff ) > 40 ) {
				m_start_mouse_pos_x = Input.mousePosition.x;
				if( diff > 0 ) {
					m_plane_ix++;
					if( m_plane_ix >= player_controller.s_instance.plane_models_list.Length )
						m_plane_ix = player_controller.s_instance.plane_models_list.Length - 1;
				} else {
					m_plane_ix--;
					if( m_plane_ix < 0 )
						m_plane_ix = 0;
				}
				player_controller.s_plane_model_ix = m_plane_ix;

				StartCoroutine( AlignSelectedPlane() );
			}
		} 
	}

	public virtual IEnumerator AlignSelectedPlane() {
		m_moving = true;
		m_wait_mouse_up = true;

		float start_local_pos_x = planes_root_trans.localPosition.x;
		var move_timer = 0.5f;
		while( move_timer > 0 ) {
			// SmoothStep runs from the start position (t = 1 at timer 0.5) to the target of -16
			// per index (t = 0); e.g. index 2 ends at x = -32.
			planes_root_trans.localPosition = new Vector3( Mathf.SmoothStep( 0 - m_plane_ix * 16, start_local_pos_x, 2 * move_timer ),
				planes_root_trans.localPosition.y, planes_root_trans.localPosition.z ); 				
			move_timer -= Time.deltaTime;
			yield return null;
		} 
		// Snap to the exact target, since the last frame may stop short of it.
		planes_root_trans.localPosition = new Vector3( 0 - m_plane_ix * 16,
			planes_root_trans.localPosition.y, planes_root_trans.localPosition.z ); 
		// Restart drag measurement from here, so mouse movement during the animation doesn't
		// count.
		m_start_mouse_pos_x = Input.mousePosition.x;

		m_moving = false;
	}
}
