/*
 * Named float constants, one per scene category, running from 50 for the sky down to -150. No code
 * here reads or assigns them. Their relative order is the only rule the table keeps: each value
 * sits between its neighbours'.
 */
using UnityEngine;

public class CLayers
{
/// <summary>
/// Largest value in the table. The other categories step down from here.
/// </summary>
public const float LAYER_SKY                        = 50;
public const float LAYER_BACKGROUND                 = 40;
public const float LAYER_BACKGROUND_DECOR           = 37;
public const float LAYER_HINTS                      = 35;
public const float LAYER_DETAIL_STANDART            = 10;//детали, отличны  от азбекана и электрических
public const float LAYER_DETAIL_ENERGY              = 5;
public const float LAYER_DETAIL_ENERGY2             = 4;
public const float LAYER_DETAIL_LIGHTS              = 3;
public const float LAYER_ENERGY_DARKER              = 2;
/// <summary>
/// Zero point of the table. Categories above it are positive, and categories below it are negative.
/// </summary>
public const float LAYER_DETAIL                     = 0;
public const float LAYER_CHAINS                     = -5;
public const float LAYER_WATER 				        = -10;
public const float LAYER_MECH_BORDERS               = -12;
public const float LAYER_DOORS                      = -13;
public const float LAYER_WALL_BORDERS               = -15;
public const float LAYER_MECH                       = -16;
public const float LAYER_PRESSURE_PLATES            = -17;
public const float LAYER_EFFECTS_UNDER_DECOR        = -18;
public const float LAYER_WALLS                      = -20;
public const float LAYER_PRISON                     = -22;
public const float LAYER_DECOR                      = -25;
public const float LAYER_TRIANGLE_WALLS             = -30;
public const float LAYER_ADDITIONAL_DECOR           = -35;
public const float LAYER_ANGRY_BIRDS                = -41;
/// <summary>
/// Fog of war falls between the bird layer at -41 and the monster layer at -52.
/// </summary>
public const float LAYER_FOG_OF_WAR 				= -50;
public const float LAYER_MONSTERS 			        = -52;
public const float LAYER_RED_BUTTONS                = -53;
public const float LAYER_SPELLS                     = -55;
public const float LAYER_LEVITATION	                = -59;
public const float LAYER_EFFECTS 	                = -60;
public const float LAYER_FADING			            = -90;
public const float LAYER_SOUND_EFFECTS              = -150;
/// <summary>
/// Shares -150 with LAYER_SOUND_EFFECTS, so the two cannot be told apart by value.
/// </summary>
public const float LAYER_CAMERA                     = -150;
}
