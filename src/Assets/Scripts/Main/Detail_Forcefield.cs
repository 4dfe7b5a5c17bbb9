using UnityEngine;
using System.Collections.Generic;

public class Detail_Forcefield : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.transform.gameObject.layer==8||other.transform.gameObject.layer==12)
		{
			if (other.transform.root.GetComponent<Detail_Update>().Charge_type=="detail"||other.transform.root.GetComponent<Detail_Update>().Charge_type=="receiver")
			{
				bool needed = false;
				for (int j=0;j<other.transform.root.GetComponent<Detail_Update>().Details_in_field.Count;j++)
				{
					if (transform.root.gameObject==other.transform.root.GetComponent<Detail_Update>().Details_in_field[j]) 
					{
						needed = true;break;
					}
				}
				if (!needed)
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
			if (other.transform.root.GetComponent<Detail_Update>().Charge_type=="detail"||other.transform.root.GetComponent<Detail_Update>().Charge_type=="receiver")
			{
				other.transform.root.GetComponent<Detail_Update>().Details_in_field.Remove(transform.root.gameObject);
			}
		}
	}
}
