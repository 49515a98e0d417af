/*
 * Reads Unity's Horizontal and Vertical axes as a Direction and the digit keys as numbers. For a
 * diagonal target, GetDirectionSafely yields a WaitForDiagonalInput, which Unity polls every frame
 * through keepWaiting. While only one straight part of the diagonal is held, the player gets up to
 * one second to add the second key. The input it finally ends on is passed to the callback.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class WaitForDiagonalInput : CustomYieldInstruction
{
    const float maxWaitTime = 1f;
    Direction desiredInput;
    float timer;
    Action<Direction> onFinish;
    public WaitForDiagonalInput(Direction desiredInput, Action<Direction> onFinish)
    {
        this.timer = maxWaitTime;
        this.onFinish = onFinish;
        this.desiredInput = desiredInput;
    }
    Direction currentInput;
    /// <summary>
    /// Releasing all input zeroes the timer and finishes at once with NONE. Holding one straight
    /// part of the desired diagonal keeps it waiting and uses up the timer. Any other input, or the
    /// timer running out, finishes with the current input.
    /// </summary>
    public override bool keepWaiting
    {
        get
        {
            currentInput = InputHelper.GetDirection();
            if (currentInput == Direction.NONE)
            {
                timer = 0;
            }
            if (timer > 0)
            {
                if (!currentInput.IsDiagonal() && currentInput.IsPartOf(desiredInput))
                {
                    timer -= Time.deltaTime;
                    return true;
                }
            }
            onFinish.Invoke(currentInput);
            return false;
        }
    }
}
public static class InputHelper
{
	public static bool HorizontalOrVerticalInput()
	{
		return Input.GetAxisRaw("Horizontal") != 0 || Input.GetAxisRaw("Vertical") != 0;
	}

	public static bool HorizontalOrVerticalInputDown()
	{
		return Input.GetButtonDown("Horizontal") || Input.GetButtonDown("Vertical");
	}

	public static Direction GetDirection()
	{
		Vector3 directionVector = Vector3.zero;
		directionVector.x = Input.GetAxisRaw("Horizontal");
		// Vertical goes into y, matching the x-y plane that FromVector reads.
		directionVector.y = Input.GetAxisRaw("Vertical");
		return DirectionExtention.FromVector(directionVector);
	}

    /// <summary>
    /// A straight target is read in the same frame without waiting; only a diagonal target waits.
    /// </summary>
    public static IEnumerator GetDirectionSafely(Direction desired, Action<Direction> onFinish)
    {
        if (desired.IsDiagonal())
        {
            yield return new WaitForDiagonalInput(desired, onFinish);
        }
        else
        {
            onFinish.Invoke(GetDirection());
        }
    }

    /// <summary>
    /// Checks 1 through 9 and then 0, and returns the first digit key pressed this frame, or -1
    /// when none is.
    /// </summary>
    public static int GetNumberDown()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            return 1;
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            return 2;
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            return 3;
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            return 4;
        }
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            return 5;
        }
        if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            return 6;
        }
        if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            return 7;
        }
        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            return 8;
        }
        if (Input.GetKeyDown(KeyCode.Alpha9))
        {
            return 9;
        }
        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            return 0;
        }
        return -1;
    }

}
