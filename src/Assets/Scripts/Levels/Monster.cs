/*
 * Drives a monster that drifts toward a target point and shoves nearby physics objects away.
 * Trigger enter and exit events fill two lists: the colliders currently inside, and the distinct
 * root objects they belong to. Update drops root objects that have moved out of range and flips
 * the sprite to face the target. FixedUpdate applies the forces for the ghost_small type. Target
 * is read once, in Start, from the mouse position in world space.
 */
using UnityEngine;
using System.Collections.Generic;

public class Monster : MonoBehaviour {

	public const string TYPE_OF_MONSTER__GHOST_SMALL="ghost_small";
	/// <summary>
	/// Multiplied by an object's mean x/y scale, this gives the range beyond which Update stops
	/// tracking it; scale 2 by 2 gives 3 units.
	/// </summary>
	public const float MAX_DISTANCE_COLLIDE=1.5f;

	public string Type_of_Monster=string.Empty;
	
	private Vector2 Target=new Vector2();
	private bool Right_diraction=true;

	/// <summary>
	/// Holds root objects that have a Rigidbody2D, each listed once; these receive the push force.
	/// </summary>
	private List<GameObject> Objects_collide=new List<GameObject>();
	/// <summary>
	/// Holds every non-trigger collider inside, so Remove_Object can tell when a root's last
	/// collider has left.
	/// </summary>
	private List<Collider2D> Colliders_collide=new List<Collider2D>();
	
	void Start () {
		Target=(Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
	}
	
	void Update () {
		// Iterates backwards so that removing an entry does not skip the next one.
		for(int i=Objects_collide.Count-1;i>=0;i--)
		{
			Vector3 position=Objects_collide[i].transform.position;
			if(Vector2.Distance(new Vector2(position.x,Objects_collide[i].transform.position.y),new Vector2(transform.position.x,transform.position.y))>=(Objects_collide[i].transform.localScale.x+Objects_collide[i].transform.localScale.y)/2*MAX_DISTANCE_COLLIDE)
			{
				Objects_collide.Remove(Objects_collide[i]);
			}
		}
		// Negating localScale.x mirrors the sprite; the flag makes it flip once per change of side
		// rather than every frame.
		if(Right_diraction)
		{
			if(Target.x-transform.position.x<0)
			{
				Right_diraction=false;
				transform.localScale=new Vector3(-transform.localScale.x,transform.localScale.y,transform.localScale.z);
			}
		}
		else if(Target.x-transform.position.x>=0)
		{
			Right_diraction=true;
			transform.localScale=new Vector3(-transform.localScale.x,transform.localScale.y,transform.localScale.z);
		}
	}

	void FixedUpdate () {
		switch(Type_of_Monster)
		{
		case TYPE_OF_MONSTER__GHOST_SMALL:
			// The pull toward the target stops within 0.2 units of it.
			if(Vector2.Distance(Target,new Vector2(transform.position.x,transform.position.y))>0.2f)
			{
				rigidbody2D.AddForce((Target-new Vector2(transform.position.x,transform.position.y)).normalized*30);
			}

			for(int c=0;c<Objects_collide.Count;c++)
			{
				// Pushes each tracked object with force 250 along the line from the monster to
				// that object.
				Objects_collide[c].rigidbody2D.AddForce((Objects_collide[c].transform.position-transform.position).normalized*250);
			}
			break;
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		Add_Object(ref other);	
	}
	
	void OnTriggerExit2D(Collider2D other)
	{
		Remove_Object(ref other);	
	}

	/// <summary>
	/// Trigger colliders and objects whose root lacks a Rigidbody2D are ignored.
	/// </summary>
	private void Add_Object(ref Collider2D other)
	{
		if(!other.transform.collider2D.isTrigger)
		{
			if(other.transform.root.rigidbody2D!=null)
			{
				Colliders_collide.Add(other);
				bool already_added=false;
				for(int i=0;i<Objects_collide.Count;i++)
				{
					if(other.transform.root.gameObject==Objects_collide[i])
					{
						already_added=true;
						break;
					}
				}
				if(!already_added)
				{
					Objects_collide.Add(other.transform.root.gameObject);
				}
			}
		}
	}

	private void Remove_Object(ref Collider2D other)
	{
		if(!other.transform.collider2D.isTrigger)
		{
			if(other.transform.root.rigidbody2D!=null)
			{
				Colliders_collide.Remove(other);
				//An object with several colliders stays while any of them is inside
				Transform root=other.transform.root;
				if(!Colliders_collide.Exists(c=>c!=null && c.transform.root==root))
					Objects_collide.Remove(other.transform.root.gameObject);
			}
		}
	}

	public void Destroy()
	{
		Effect.Create_Effects(transform.position,Effect.TYPE__BIG_SPARKS,new Vector3(0.75f,0.75f,0.75f),10);
		gameObject.SetActive(false);
	}
}
