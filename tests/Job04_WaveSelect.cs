/*
 * Tests that the wave picker keeps within 1 and the highest wave saved under "wavecount", stores
 * the chosen wave in DataBase.wave, and that an arena with no spawn points, patterns or bots
 * starts from that choice and records each higher wave it reaches.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job04_WaveSelect : SceneTest
{
    static Button Btn(UnityEngine.Events.UnityAction a)
    {
        Button b = Make("Button", typeof(Image), typeof(Button)).GetComponent<Button>();
        b.onClick.AddListener(a);
        return b;
    }

    [Fact]
    public void WaveStepsBetweenOneAndSavedHighestArenaStartsThereAndSavesHigher()
    {
        // A saved highest wave of 3 sets the picker's top limit.
        PlayerPrefs.SetInt("wavecount", 3);
        Text label = Make("Wave", typeof(Text)).GetComponent<Text>();
        SelectWaveController sel = label.gameObject.AddComponent<SelectWaveController>();
        Button up = Btn(sel.UPwave), down = Btn(sel.DownWave);
        Host.Frame();
        Assert.Equal("1", label.text);
        down.onClick.Invoke();
        Assert.Equal("1", label.text);
        // Four presses from 1 stop at 3. One press down then gives 2, which is also stored in
        // DataBase.wave.
        for (int i = 0; i < 4; i++) up.onClick.Invoke();
        Assert.Equal("3", label.text);
        down.onClick.Invoke();
        Assert.Equal("2", label.text);
        Assert.Equal(2, DataBase.wave);

        GameObject arenaGo = Make("Arena");
        arenaGo.SetActive(false);
        ArenaController arena = arenaGo.AddComponent<ArenaController>();
        arena.timeCoolDown = 1f;
        arena.resp = new ArenaRespoint[0];
        arena.pattern = new Wave_pattern[0];
        arena.bots = new Character_Stat[0];
        arenaGo.SetActive(true);
        Host.Frame();
        // The arena starts at 2 or 3, and the saved highest stays at 3 until a wave beyond it is
        // reached.
        Assert.InRange(arena.level, 2, 3);
        Assert.Equal(3, PlayerPrefs.GetInt("wavecount"));
        // With a one-second cool-down, 40 s lets waves pass 3, and each new highest is written
        // back to "wavecount".
        Host.Run(40f);
        Assert.True(arena.level > 3);
        Assert.Equal(arena.level, PlayerPrefs.GetInt("wavecount"));
    }
}
