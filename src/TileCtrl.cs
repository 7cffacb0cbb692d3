/*
 * Controls one tile that flips 180 degrees about its x axis when clicked and passes drag gestures
 * on to a DragCtrl. A click asks GameCtrl whether a flip may start, marks the tile revealed and
 * calls GameCtrl.Flip. Update then rotates the tile frame by frame and calls GameCtrl.EndFlip when
 * the rotation is finished. FlipBack runs the same rotation with revealed cleared. GameCtrl and
 * DragCtrl must be assigned before any input arrives.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TileCtrl : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler {
	
    private bool dragging, flipping, revealed;
    private float angleStart, angleTotal;
    private Animator anim;

    private void Start() {
        this.angleStart = this.transform.rotation.eulerAngles.x;
        this.flipping = false;
        this.revealed = false;
        this.anim = this.gameObject.GetComponent<Animator> ();
    }
	
    private void Update() {
        if(this.flipping) {
            float angleIncrement = Globals.TILE_FLIP_SPEED * Time.deltaTime;
            this.transform.Rotate(Vector3.right * angleIncrement);
            this.angleTotal += angleIncrement;
            if(this.angleTotal >= Globals.TILE_FLIP_ANGLE) {
                // Snaps to the exact end angle to remove overshoot. For example, at 360 degrees
                // per second a 0.1 s frame adds 36 degrees, so the running total can pass 180.
                // Revealed tiles finish at the start angle plus 180; hidden tiles finish back at
                // the start angle.
                float angleEnd = this.angleStart + (this.revealed? Globals.TILE_FLIP_ANGLE : 0f);
                this.transform.rotation = Quaternion.Euler(new Vector3(angleEnd, 0f, 0f));
                this.flipping = false;
                this.GameCtrl.EndFlip();
            }
        }
    }
	
    public void OnBeginDrag(PointerEventData data) {
        // When both bounds are zero the drag is ignored, and dragging stays false, so OnDrag and
        // OnEndDrag also do nothing.
        if(this.DragCtrl.BoundX == 0 && this.DragCtrl.BoundY == 0) {
            return;
        }
        this.dragging = true;
        this.DragCtrl.OnBeginDrag(data);
    }

    public void OnDrag(PointerEventData data) {
        if(this.dragging) {
            this.DragCtrl.OnDrag(data);
        }
    }
	
    public void OnEndDrag(PointerEventData data) {
        if(this.dragging) {
            this.dragging = false;
            this.DragCtrl.OnEndDrag(data);
        }
    }
	
    public void OnPointerClick(PointerEventData data) {
        // A click that ends a drag only closes the drag and never flips the tile.
        if(this.dragging) {
            this.OnEndDrag(data);
        }
        else if(!this.GameCtrl.IsWaitingForFlip() && !this.revealed) {
            this.angleTotal = 0f;
            this.flipping = true;
            this.revealed = true;
            this.GameCtrl.Flip(this);
        }
    }
    
    public DragCtrl DragCtrl { get; set; }
    
    public void FlipBack() {
        this.angleTotal = 0f;
        this.flipping = true;
        this.revealed = false;
    }
    
    public GameCtrl GameCtrl { get; set; }
    
    public int ImageID { get; set; }
    
    public void PlayAnimationCorrect() {
        if(this.anim != null) {
            this.anim.SetTrigger(Globals.ANIM_CORRECT);
        }
    }
}
