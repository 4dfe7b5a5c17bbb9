/*
 * Tracks which detail colliders on layers 8 or 12, with charge type DETAIL or RECEIVER, are inside
 * this trigger. While they are inside, this field's root object sits in their Details_in_field
 * list, once per detail. It is taken out only after the last collider of that detail leaves.
 */
using UnityEngine;
using System.Collections.Generic;

public class Detail_Forcefield : MonoBehaviour
{
	/// <summary>
	/// May hold several colliders of the same root, which the exit check relies on.
	/// </summary>
	private List<Collider2D> Colliders_in_field = new List<Collider2D>();

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.transform.gameObject.layer==8||other.transform.gameObject.layer==12)
		{
			if (other.transform.root.GetComponent<Detail_Update>().Charge_type==Detail_Update.CHARGE_TYPE_DETAIL||other.transform.root.GetComponent<Detail_Update>().Charge_type==Detail_Update.CHARGE_TYPE_RECEIVER)
			{
				Colliders_in_field.Add(other);
				bool already_added = false;
				// Linear scan that keeps this root from being listed twice for a detail with
				// several colliders.
				for (int j=0;j<other.transform.root.GetComponent<Detail_Update>().Details_in_field.Count;j++)
				{
					if (transform.root.gameObject==other.transform.root.GetComponent<Detail_Update>().Details_in_field[j]) 
					{
						already_added = true;break;
					}
				}
				if (!already_added)
				{
					other.transform.root.GetComponent<Detail_Update>().Details_in_field.Add(transform.root.gameObject);
				}
			}
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.transform.gameObject.layer==8||other.transform.gameObject.layer==12)
		{
			if (other.transform.root.GetComponent<Detail_Update>().Charge_type==Detail_Update.CHARGE_TYPE_DETAIL||other.transform.root.GetComponent<Detail_Update>().Charge_type==Detail_Update.CHARGE_TYPE_RECEIVER)
			{
				// Removes one entry for this collider. The root stays listed while any sibling
				// collider remains in the list.
				Colliders_in_field.Remove(other);
				//A detail with several colliders stays in the field while any of them is inside
				if (!Colliders_in_field.Exists(c => c != null && c.transform.root == other.transform.root))
					other.transform.root.GetComponent<Detail_Update>().Details_in_field.Remove(transform.root.gameObject);
			}
		}
	}
}
