// Slide Force v2v1

using UnityEngine;

public class TouchData
{
    // access with TouchData.touchData[fingerId]

    // NOTE: the cameras delta time often does not work, so the game keeps track of the time manually 

    public static TouchData[] touchData;

    // classwide uses - since this is in the class and not the constructor, its ok to be created as many as needed, (ex: for now its only using fingers 0 and 1 until needed so)

    public Touch touchClassInstance;
    public float startTime; // time it started
    public float currentTime; // current time (this is necessary because deltatime does not work with unity)
    public float endTime; // when it ended
    public float totalTimeElapsed; // how long it lasted total
    public bool hasMoved;
    Vector2 lastTouchPosition;

    // start off touches - how many touches do expect to be used at once, (i dont see why it would be more then 2 per game)
    public static void Init(uint touchesUsed)
    {
        Debug.Log(touchesUsed);
        // fingerId indexes this array directly, so Update skips a finger id at or above touchesUsed.
        touchData = new TouchData[touchesUsed];

        for (uint i = 0; i < touchesUsed; i++)
        {
            touchData[i] = new TouchData();

            // set up new touches
            touchData[i].startTime = 0f;
            touchData[i].currentTime = 0f;
            touchData[i].endTime = 0f;
            touchData[i].hasMoved = false;
            touchData[i].lastTouchPosition = Vector2.zero;
        }
    }

    // Update the touches while using them in game scripts
    public static void Update()
    {
        
        // iterrate through current touches (saves the info into the correct class reference position touchData[fingerID])
        // no need to check touchCount here, since the foreach breaks the moment it is empty, so if there are no touches its fine
        foreach (Touch t in Input.touches)
        {
            if (t.fingerId >= touchData.Length)
                continue;

            // save touch information
            touchData[t.fingerId].touchClassInstance = t;

            // save time
            if (touchData[t.fingerId].startTime == 0f)
            {
                // if this is the start of the touch
                touchData[t.fingerId].startTime = Time.time;
            }
            else
            {
                // if this is during the touch
                touchData[t.fingerId].currentTime = Time.time;
            }

            if(t.phase == TouchPhase.Ended)
            {
                // Only the first Ended frame sets endTime, so the recorded end does not move.
                if (touchData[t.fingerId].endTime == 0f)
                {
                    touchData[t.fingerId].endTime = Time.time;
                }
            }

            if(t.phase == TouchPhase.Moved)
            {
                touchData[t.fingerId].hasMoved = true;
            }

            

            // This stores the position from the previous frame, not the current one.
            touchData[t.fingerId].lastTouchPosition = t.position - t.deltaPosition;
        }
    }

    // Any touch positions that arent being used, tell the program thats the case by setting the start and end times to zero, so the program doesnt check that touch info
    public static void ResetUnusedTouches()
    {
        foreach(TouchData td in touchData)
        {
            // Only ended touches are cleared; a touch still held keeps its data.
            if (td.endTime > 0)
            {
                td.startTime = 0f;
                td.currentTime = 0f;
                td.endTime = 0f;
                td.hasMoved = false;
                td.lastTouchPosition = Vector2.zero;
            }
        }
    }
}
