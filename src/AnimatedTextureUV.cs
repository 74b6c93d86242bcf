/*
 * Plays a sprite-sheet animation over a grid of uvAnimationTileX by uvAnimationTileY tiles. Each
 * frame it moves the main texture's offset and scale to show one tile, advances framesPerSecond
 * tiles per second, and loops.
 */
using UnityEngine;

[System.Serializable()]
public class AnimatedTextureUV : MonoBehaviour {
    public  int  uvAnimationTileX;
    public  int  uvAnimationTileY;
    public  int  framesPerSecond;
    public AnimatedTextureUV ()
    {
        uvAnimationTileX = 4;
        uvAnimationTileY = 1;
        framesPerSecond = 5;
    }
    
    public void  Update (){
        int index = (int)(Time.time * framesPerSecond);
        // Wraps the frame count into the tile range; with 4 by 1 tiles, frame 6 becomes tile 2. If
        // either tile count is zero, this integer modulus throws.
        index = index % (uvAnimationTileX * uvAnimationTileY);
        Vector2 size = new Vector2 (1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
        int uIndex = index % uvAnimationTileX;
        int vIndex = index / uvAnimationTileX;
        // Rows count down from the top, so row 0 starts at 1 - size.y. With 4 by 1 tiles, tile 2
        // gets offset (0.5, 0).
        Vector2 offset = new Vector2 (uIndex * size.x, (1.0f - size.y) - vIndex * size.y);
        renderer.material.SetTextureOffset ("_MainTex", offset);
        renderer.material.SetTextureScale ("_MainTex", size);
    }
}
