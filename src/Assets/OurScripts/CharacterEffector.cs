/*
 * Animates a character over time: a color fade applied through CharacterGraphics.AddColor, and
 * relative moves that are queued and played one after another on the transform. Update advances
 * both each frame by Time.deltaTime and, on the frame a timer runs out, steps back by the
 * overshoot so the total change matches the request.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterEffector : MonoBehaviour
{
    private Color colorChangeSpeed;
    private bool colorChangeUncompleted;
    private float currentColorChangeTime;
	
	private int numMovePosition;
	/// <summary>
	/// Paired with moveTimeQueue: both are enqueued together and dequeued together, so the nth
	/// offset always goes with the nth duration.
	/// </summary>
	Queue<Vector2> moveQueue = new Queue<Vector2>();
	Queue<float> moveTimeQueue = new Queue<float>();
	Vector3 moveSpeed;
	bool currentMoveUncompleted = false;
    float currentMoveTime;

    void Start()
    {
        Reset();
    }

    public void Reset()
    {
        colorChangeSpeed = new Color(0, 0, 0, 0);
        colorChangeUncompleted = false;
        moveQueue = new Queue<Vector2>();
        moveTimeQueue = new Queue<float>();
        currentMoveUncompleted = false;
		
		currentColorChangeTime = 0;
		moveSpeed = new Vector2(0,0);
    }

    void Update()
    {
        if (colorChangeUncompleted)
        {
            GetComponent<CharacterGraphics>().AddColor(colorChangeSpeed * Time.deltaTime);
            currentColorChangeTime -= Time.deltaTime;
            if (currentColorChangeTime <= 0)
            {
                // currentColorChangeTime is zero or negative here, so this subtracts the
                // overshoot; e.g. time 1 and frames of 0.3s add 1.2×speed over four frames, then
                // take back 0.2×speed.
                GetComponent<CharacterGraphics>().AddColor(colorChangeSpeed * currentColorChangeTime);
                colorChangeUncompleted = false;
            }
        }

        if (moveQueue.Count != 0 && !currentMoveUncompleted)
        {
            Vector2 diff = moveQueue.Dequeue();
			
			
			currentMoveTime =moveTimeQueue.Dequeue();
			
            // The Vector2 speed widens to a Vector3 with z = 0, so moves never change depth. E.g.
            // diff (4, 2) over 2 s gives (2, 1) per second.
            moveSpeed = diff / currentMoveTime;
            
            currentMoveUncompleted = true;
        }

        if (currentMoveUncompleted)
        {
            gameObject.transform.position += moveSpeed*Time.deltaTime;
            currentMoveTime -= Time.deltaTime;
            if (currentMoveTime <= 0)
            {
                gameObject.transform.position += moveSpeed * currentMoveTime;
                currentMoveUncompleted = false;
            }
        }
    }

    /// <summary>
    /// 指定した時間でキャラクターの色が変化する
    /// </summary>
    public void ChangeColor(Color colorTarget, float time)
    {
        var colorFirst = GetComponent<CharacterGraphics>().ColorRenderers;
        colorChangeSpeed = (colorTarget - colorFirst) / time;
        currentColorChangeTime = time;
        colorChangeUncompleted = true;
    }

    /// <summary>
    /// Changes the position of the character relatively in a given time (2 DIVERSION is NOT considered)
    /// </summary>
    /// <param name="time">time to change position (second)</param>
    /// <param name="diff">difference of position</param>
	
    public void MovePositionRelatively(float time, Vector2 diff)
    {
		moveQueue.Enqueue(diff);
		moveTimeQueue.Enqueue(time);
    }

    /// <summary>
    /// Changes the position of the character absolutely (2 DIVERSION is NOT considered)
    /// </summary>

    public void MovePositionAbsolutely(Vector2 pos)
    {
        // Applied at once, without waiting for queued moves.
        GetComponent<CharacterGraphics>().ChangePosition(pos);
    }
}
