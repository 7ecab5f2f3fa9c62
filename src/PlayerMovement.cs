/*
 * Turns one-finger swipes on the right half of the screen into slide moves for the player's
 * Slider. A swipe's direction is decided once the finger passes a 5-pixel threshold along the
 * dominant axis, then held while the finger keeps going that way. Each frame the held direction
 * asks the slider to move. On success, the move counter rises and the registered mimics are asked
 * to slide the same way, until boxesAreDown is set. Input is ignored after the level ends, while
 * paused, and while any slider moves.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour {

    public enum InputDirection { up, down, left, right, none };
    DetectExit exit;
    public Slider slider;
    InputDirection inputDirection;

    Vector2 touchStart;
    Vector2 touchEnd;
    
    /// <summary>
    /// This is the minimum drag in screen pixels before a direction is chosen; both axes must stay
    /// under it for the touch to count as no swipe.
    /// </summary>
    int touchThreshold = 5;

    // just to show off if need be
    public int numMoves;

    /// <summary>
    /// Set once a direction is locked for the current touch; only a new Began clears it.
    /// </summary>
    bool touchDirectionDecided;

    Rect rightScreen;

    // Use this for initialization
    void Start () {

        numMoves = 0;

        touchDirectionDecided = false;

        exit = FindObjectOfType<DetectExit>();

        // Starts at half the screen width; the rectangle extends past the right edge, which does
        // not affect Contains.
        rightScreen = new Rect(Screen.width / 2, 0, Screen.width, Screen.height);

    }

    // Update is called once per frame
    void Update () {

        // exit is null in scenes without a DetectExit, hence the check.
        if (exit != null && exit.levelEnded)
        {
            return;
        }

        if (GameState.paused)
            return;

        // Blocking input during any slide keeps a held swipe from starting overlapping moves.
        if (GameObjectsManager.anyBoxIsMoving)
            return;

        if (Input.touchCount == 1)
        {
            if (rightScreen.Contains(Input.touches[0].position))
            {
                // Began records the origin, so every later frame of the swipe is measured from
                // where the finger first landed.
                if (Input.touches[0].phase == TouchPhase.Began)
                {
                    touchStart = Input.touches[0].position;

                    inputDirection = InputDirection.none;

                    touchDirectionDecided = false;
                }

                else if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Moved || Input.touches[0].phase == TouchPhase.Stationary)
                {
                    if (!touchDirectionDecided)
                    {
                        touchEnd = Input.touches[0].position;

                        float touchDifX = touchEnd.x - touchStart.x;
                        float touchDifY = touchEnd.y - touchStart.y;

                        // For example, a drag of (3, 4) is under 5 on both axes, giving none. A
                        // drag of (12, -4) has the larger x, which is positive, so the direction
                        // is right. A drag of (6, 6) ties and gives none.
                        if ((Mathf.Abs(touchDifX) < touchThreshold) && (Mathf.Abs(touchDifY) < touchThreshold))
                        {
                            inputDirection = InputDirection.none;
                        }
                        else if (Mathf.Abs(touchDifX) > Mathf.Abs(touchDifY))
                        {
                            if (touchDifX > 0)
                                inputDirection = InputDirection.right;
                            else
                                inputDirection = InputDirection.left;
                        }
                        else if (Mathf.Abs(touchDifY) > Mathf.Abs(touchDifX))
                        {
                            if (touchDifY > 0)
                                inputDirection = InputDirection.up;
                            else
                                inputDirection = InputDirection.down;
                        }
                        else
                        {
                            inputDirection = InputDirection.none;
                        }

                        // lock the dirction in
                        if (inputDirection != InputDirection.none)
                            touchDirectionDecided = true;
                    }
                    // make sure they are still moving in that direction, so check for changes in the opposite direction
                    else
                    {
                        touchEnd = Input.touches[0].position;

                        float touchDifX = touchEnd.x - touchStart.x;
                        float touchDifY = touchEnd.y - touchStart.y;

                        // The locked direction drops to none if the finger reverses on its axis or
                        // the other axis grows larger. For example, a lock on up with the drag now
                        // at (10, 4) becomes none. touchDirectionDecided stays true, so no new
                        // direction is picked until the next touch begins.
                        switch (inputDirection)
                        {
                            case (InputDirection.up):
                                {
                                    if (touchDifY < 0 || Mathf.Abs(touchDifX) > Mathf.Abs(touchDifY))
                                        inputDirection = InputDirection.none;
                                }
                                break;

                            case (InputDirection.down):
                                {
                                    if (touchDifY > 0 || Mathf.Abs(touchDifX) > Mathf.Abs(touchDifY))
                                        inputDirection = InputDirection.none;
                                }
                                break;

                            case (InputDirection.left):
                                {
                                    if (touchDifX > 0 || Mathf.Abs(touchDifY) > Mathf.Abs(touchDifX))
                                        inputDirection = InputDirection.none;
                                }
                                break;

                            case (InputDirection.right):
                                {
                                    if (touchDifX < 0 || Mathf.Abs(touchDifY) > Mathf.Abs(touchDifX))
                                        inputDirection = InputDirection.none;
                                }
                                break;

                        }
                    }

                    
                }
                else
                    inputDirection = InputDirection.none;
            }
        }
        else
        {
            // With no touch or with several fingers, no move is made this frame.
            inputDirection = InputDirection.none;
        }

        // A direction stays set while the swipe holds, so this runs each frame; moves already
        // under way stop new ones through anyBoxIsMoving. Only a move made adds to the move counter.
        if (inputDirection == InputDirection.up)
        {
            // The counter rises only when CheckSideAndMove reports a move, so blocked swipes are
            // not counted.
            if (slider.CheckSideAndMove(Bumper.Side.up))
            {
                numMoves++;
                if(!GameObjectsManager.boxesAreDown)
                    MoveMimics(Bumper.Side.up);
            }
        }
        else if (inputDirection == InputDirection.right)
        {
            if (slider.CheckSideAndMove(Bumper.Side.right))
            {
                numMoves++;
                if (!GameObjectsManager.boxesAreDown)
                    MoveMimics(Bumper.Side.right);
            }
        }
        else if (inputDirection == InputDirection.down)
        {
            if (slider.CheckSideAndMove(Bumper.Side.down))
            {
                numMoves++;
                if (!GameObjectsManager.boxesAreDown)
                    MoveMimics(Bumper.Side.down);
            }
        }
        else if (inputDirection == InputDirection.left)
        {
            if (slider.CheckSideAndMove(Bumper.Side.left))
            {
                numMoves++;
                if (!GameObjectsManager.boxesAreDown)
                    MoveMimics(Bumper.Side.left);
            }
        }

	}

    /// <summary>
    /// Each mimic's result is ignored, so a blocked mimic stays put while the others move; mimics
    /// without a slider are skipped.
    /// </summary>
    void MoveMimics(Bumper.Side side)
    {
        if (GameObjectsManager.mimics != null)
        {
            foreach (Mimic mimic in GameObjectsManager.mimics)
            {
                if (mimic.slider != null)
                {
                    mimic.slider.CheckSideAndMove(side);
                }
            }
        }
    }
}
