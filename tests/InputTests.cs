/*
 * Subscribes to InputManager's four static wave events, sets Input fields directly and steps one
 * frame at a time, then checks the exact order of the events raised. Keys and the mouse button
 * raise down and up. A mouse release reports the pointer position first. A selected UI object
 * blocks presses. A touch reports its position around each down or up, and the two axes give a
 * normalized direction.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class InputTests
{
    [Fact]
    public void ButtonsPointerTouchAndAxesRaiseTheWaveEvents()
    {
        Play.Level();
        var events = new List<string>();
        InputManager.OnWaveButtonDown += () => events.Add("down");
        InputManager.OnWaveButtonUp += () => events.Add("up");
        InputManager.OnWaveDirectionScreenPoint += p => events.Add("point " + p.x + " " + p.y);
        InputManager.OnWaveDirection += d => events.Add("direction " + d);

        // The pointer position raises no event while Space and the mouse press happen, as the
        // first assertion shows.
        Input.mousePosition = new Vector3(900, 100, 0);
        Input.SetKey(KeyCode.Space, true);
        Play.Wait(Program.FRAME);
        Input.SetKey(KeyCode.Space, false);
        Play.Wait(Program.FRAME);
        Input.SetKey(KeyCode.Mouse0, true);
        Play.Wait(Program.FRAME);
        Assert.Equal(new[] { "down", "up", "down" }, events);

        events.Clear();
        Input.mousePosition = new Vector3(200, 100, 0);
        Input.SetKey(KeyCode.Mouse0, false);
        Play.Wait(Program.FRAME);
        // On mouse release, the pointer position is reported before up.
        Assert.Equal(new[] { "point 200 100", "up" }, events);

        events.Clear();
        // With a UI object selected, a mouse press must raise nothing.
        EventSystem.current.SetSelectedGameObject(Play.All<UnityEngine.UI.Dropdown>()[0].gameObject);
        Input.SetKey(KeyCode.Mouse0, true);
        Play.Wait(Program.FRAME);
        Assert.Empty(events);
        // The selection is cleared so that it does not block the touch steps.
        EventSystem.current.SetSelectedGameObject(null);

        // With no mouse and touch supported, the touches become the input source.
        Input.mousePresent = false;
        Input.touchSupported = true;
        Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(300, 400) } };
        Play.Wait(Program.FRAME);
        Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(310, 400) } };
        Play.Wait(Program.FRAME);
        // Each touch phase reports its position, then down or up, then its position again.
        Assert.Equal(new[] { "point 300 400", "down", "point 300 400", "point 310 400", "up", "point 310 400" }, events);

        events.Clear();
        // Emptying the touches leaves the axes as the only input.
        Input.touches = new Touch[0];
        Input.SetAxis("Horizontal", 1);
        Input.SetAxis("Vertical", 1);
        Play.Wait(Program.FRAME);
        // Axes of (1, 1) are normalized to about 0.707 on each of x and z, which prints the same
        // as 0.71.
        Assert.Equal(new[] { "direction " + new Vector3(0.71f, 0, 0.71f) }, events);
    }
}
