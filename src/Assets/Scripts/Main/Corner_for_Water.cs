/*
 * Counts the "water"-tagged triggers overlapping this corner. A nonzero count means the corner is
 * in water.
 */
using UnityEngine;

public class Corner_for_Water : MonoBehaviour
{
public byte Under_water;

void OnTriggerEnter2D(Collider2D other)
{
if (other.tag=="water")
{
Under_water+=1;
}
}
void OnTriggerExit2D(Collider2D other)
{
if (other.tag=="water")
{
Under_water-=1;
}
}
}
