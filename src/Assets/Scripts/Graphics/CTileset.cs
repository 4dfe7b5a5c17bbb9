/*
 * Converts an animation fraction into the UV offset of one tile in a grid-shaped tileset.
 */
using UnityEngine;

public class CTileset
{
public static Vector2 Get_Tile_Offset(float animation, int[] tileset_size)
{
// Example with animation 0.5 and size {4,2}: position is (int)(0.5*8)=4, x=4%4=0, y=4/4=1, and the
// result is (0, 0.5).
int tile_position = (int)(animation*tileset_size[0]*tileset_size[1]);
// Animation 1.0 would give index 8 in that grid, one past the last tile, so it wraps to tile 0.
if(tile_position>=tileset_size[0]*tileset_size[1])
{
tile_position=0;
}
int x = tile_position%tileset_size[0];
int y = tile_position/tileset_size[0];
float x_coord = (float)x/tileset_size[0];
float y_coord = (float)y/tileset_size[1];
return new Vector2(x_coord,y_coord);
}
}
