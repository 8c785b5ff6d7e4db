// Plays typed input through the start's own scene loading and frame stepping, and reads what it
// prints: a line a job, then the branches the jobs rest on.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

public class game_tests
{
    // The count is static, so each test begins with the three lives that the game starts with.
    public game_tests()
    {
        player_script.player_life = 3;
    }

    /// <summary>
    /// Sends each argument as one input line and returns the non-empty output lines. In level1 each
    /// input line yields a status line followed by a label line.
    /// </summary>
    static string[] play(string scene, params string[] lines)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        engine_host.run(new StringReader(string.Join("\n", lines) + "\n"), scene);
        return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }

    // The numbers printed after a label of a status line, such as "player" or "platforms".
    static float[] at(string line, string label)
    {
        // at("level1 lives 3 player -6.86,-0.13,-6.91 yaw 90.00", "player") returns [-6.86, -0.13,
        // -6.91].
        string[] words = line.Split(' ');
        return words[Array.IndexOf(words, label) + 1].Split(',').Select(word => float.Parse(word, CultureInfo.InvariantCulture)).ToArray();
    }

    [Theory]
    [InlineData("menu", "intro")]
    [InlineData("intro", "level1")]
    [InlineData("win", "menu")]
    [InlineData("lose", "menu")]
    public void space_refills_lives_and_moves_on(string scene, string next)
    {
        // Starting at one life shows that Space refills to three. The first status line already
        // names the next scene, because the swap happens inside the frame.
        player_script.player_life = 1;
        Assert.StartsWith(next + " lives 3", play(scene, "Space")[0]);
    }

    [Theory]
    [InlineData("menu")]
    [InlineData("intro")]
    [InlineData("win")]
    [InlineData("level1")]
    public void escape_quits(string scene)
    {
        // Escape ends the run on its first frame, so "Space" is never read.
        Assert.Equal(new[] { "quit" }, play(scene, "Escape", "Space"));
    }

    [Fact]
    public void arrows_turn_the_camera_and_left_wins()
    {
        string[] lines = play("level1", "LeftArrow *60", "RightArrow *120", "LeftArrow RightArrow *30");
        Assert.Equal(new[] { 30f, 330f, 345f }, new[] { lines[0], lines[2], lines[4] }.Select(line => at(line, "camera")[0]));
    }

    [Fact]
    public void enemy_walks_its_facing_and_turns_at_the_markers()
    {
        // Expects the enemy, facing yaw 90, to cover one unit along +x in a second, to be back at
        // 0 after the marker line, and to stay near 0 after marker2.
        string[] lines = play("level1", "*60", "enter:marker *62", "enter:marker2 *2");
        Assert.Equal(1f, at(lines[0], "enemy")[0], 2);
        Assert.Equal(0f, at(lines[2], "enemy")[0], 2);
        Assert.Equal(0f, at(lines[4], "enemy")[0], 2);
    }

    // W in each camera quarter, with the wrap from 315 to 45: the step from -6.86, -6.91 and the
    // facing.
    [Theory]
    [InlineData("", 0f, 2.5f, 0f)]
    [InlineData("RightArrow *30", 0f, 2.5f, 0f)]
    [InlineData("LeftArrow *180", 2.5f, 0f, 90f)]
    [InlineData("LeftArrow *360", 0f, -2.5f, 180f)]
    [InlineData("RightArrow *180", -2.5f, 0f, 270f)]
    public void player_walks_relative_to_the_camera(string turn, float dx, float dz, float yaw)
    {
        // Last picks the W line's status, since an empty turn line also prints one. One second of
        // W covers 2.5 units, in the camera's quarter. RightArrow *30 leaves the camera at 345,
        // which still walks +z.
        string line = play("level1", turn, "W Vertical=1 *60").Last(line => line.StartsWith("level1"));
        Assert.Equal(-6.86f + dx, at(line, "player")[0], 2);
        Assert.Equal(-6.91f + dz, at(line, "player")[2], 2);
        Assert.Equal(yaw, at(line, "yaw")[0]);
    }

    [Fact]
    public void airborne_player_keeps_speed_and_facing_while_gravity_builds()
    {
        string[] lines = play("level1", "D Horizontal=1 *60", "air S Vertical=-1 *60");
        // Over both seconds x gains 5, so in the air second the player keeps the ground motion
        // instead of taking S. Meanwhile y falls more than 10.
        Assert.Equal(-6.86f + 5f, at(lines[2], "player")[0], 2);
        Assert.Equal(90f, at(lines[2], "yaw")[0]);
        Assert.True(at(lines[2], "player")[1] < at(lines[0], "player")[1] - 10f);
    }

    [Fact]
    public void ladder_climbs_and_leaving_it_brings_gravity_back()
    {
        string[] lines = play("level1", "stay:ladder climb=1 *60", "exit:ladder climb=1 air *30");
        // One second on the ladder climbs 2.5. After the exit line with "air", y is lower again.
        Assert.Equal(-0.13f + 2.5f, at(lines[0], "player")[1], 2);
        Assert.True(at(lines[2], "player")[1] < at(lines[0], "player")[1]);
    }

    [Fact]
    public void pads_move_the_platforms_at_half_a_unit_a_second()
    {
        string[] lines = play("level1", "stay:up1 stay:up2 stay:up3 *60", "stay:down1 stay:down2 stay:down3 *60");
        // One second at half a unit a second adds 0.5 to each platform, and a second on the down
        // pads undoes it.
        Assert.Equal(new[] { -4.30f, -2.37f, 0.54f }, at(lines[0], "platforms"));
        Assert.Equal(new[] { -4.80f, -2.87f, 0.04f }, at(lines[2], "platforms"));
    }

    [Fact]
    public void platforms_stop_at_their_limits()
    {
        string[] lines = play("level1", "stay:up1 stay:up2 stay:up3 *960", "stay:down1 stay:down2 stay:down3 *960");
        // Sixteen seconds would add 8 units. Each platform stops short of that, at 3.00, 2.88 and
        // 7.55. The way down only has to land within 0.05 above each low limit.
        Assert.Equal(new[] { 3.00f, 2.88f, 7.55f }, at(lines[0], "platforms"));
        Assert.All(at(lines[2], "platforms").Zip(new[] { -4.80f, -2.88f, 0f }), pair => Assert.InRange(pair.First, pair.Second, pair.Second + 0.05f));
    }

    [Theory]
    [InlineData("K")]
    [InlineData("enter:dead")]
    [InlineData("enter:enemy")]
    public void a_death_costs_a_life_and_puts_all_back(string death)
    {
        // Index 4 is the status of the empty line after the death, past two status lines and two
        // labels. Height is left out of the position check.
        string line = play("level1", "W Vertical=1 LeftArrow stay:up1 stay:up2 stay:up3 *30", death, "")[4];
        Assert.StartsWith("level1 lives 2", line);
        Assert.Equal(new[] { -6.86f, -6.91f }, at(line, "player").Where((value, index) => index != 1));
        Assert.Equal(new[] { 90f, 0f }, new[] { at(line, "yaw")[0], at(line, "camera")[0] });
        Assert.Equal(new[] { -4.80f, -2.87f, 0.04f }, at(line, "platforms"));
    }

    [Fact]
    public void no_lives_left_loses_even_after_two_hits_on_one_frame()
    {
        player_script.player_life = 1;
        Assert.Equal("lose lives 0", play("level1", "K")[0]);
        player_script.player_life = 1;
        // Two deaths on one frame take the count to -1, and the scene is still lose.
        Assert.Equal("lose lives -1", play("level1", "enter:dead enter:enemy")[0]);
    }

    [Fact]
    public void goal_wins()
    {
        Assert.Equal("win lives 3", play("level1", "enter:goal")[0]);
    }

    [Fact]
    public void hud_shows_the_lives()
    {
        string[] lines = play("level1", "", "K");
        // Index 1 is the label before the death and index 3 the one after it.
        Assert.Equal(new[] { "X3", "X2" }, new[] { lines[1], lines[3] });
    }

    [Fact]
    public void a_trigger_nothing_handles_leaves_all_as_it_was()
    {
        // Triggers whose names nothing handles must leave the output the same as an empty line.
        Assert.Equal(play("level1", ""), play("level1", "enter:marker3 stay:up4 exit:goal2"));
    }
}
