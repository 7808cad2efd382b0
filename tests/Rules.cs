/*
 * Tests drive a Stage by setting Input axes, pressing keys and advancing time through Scenes, then
 * check the controller's gravity direction, sound counts, Player state, Global.life and the scene
 * name.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Rules : Stage
{
    [Fact]
    public void Of_two_directions_held_the_later_turns_and_together_none()
    {
        Input.axes["Horizontal"] = 1f;
        // The first direction is held alone for half a second before the second is added.
        Scenes.Wait(0.5f);
        Input.axes["Pad_plus_x"] = -1f;
        Scenes.Wait(0.5f);
        Assert.Equal(270f, controller.gra_dir, 0.5f);
        Input.axes.Clear();
        // One step with no input separates the two cases.
        Scenes.Wait(Scenes.step);
        Input.axes["Horizontal"] = 1f;
        Input.axes["Pad_plus_x"] = -1f;
        Scenes.Wait(0.5f);
        Assert.Equal(270f, controller.gra_dir, 0.5f);
    }

    [Fact]
    public void Giving_up_is_refused_while_the_player_is_dead()
    {
        Scenes.Press("r");
        Scenes.Wait(1f);
        // The second press and the click come within a second of the first, yet only one death
        // sound is expected.
        Scenes.Press("r");
        Scenes.Click();
        Assert.Equal(1, Played("death"));
    }

    [Fact]
    public void The_last_life_ends_in_GAME_OVER_not_a_respawn_and_back_to_the_title()
    {
        for (int i = 0; i < 5; i++)
        {
            Scenes.Press("r");
            // Each round waits 2.1 seconds; five rounds come before the GAME OVER check.
            Scenes.Wait(2.1f);
        }
        Assert.Equal("GAME OVER", Get<Text>("Ready_go").text);
        Assert.Equal(1, Played("gameover"));
        Scenes.Wait(3f);
        Assert.True(Get<Neko>("Player").death);
        Assert.Equal(0, Global.life);
        // With the 3 seconds above, the title scene is expected 5.5 seconds after GAME OVER.
        Scenes.Wait(2.5f);
        Assert.Equal("Tittle", Engine.sceneName);
    }
}
