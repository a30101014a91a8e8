// The encrypted save file, its backup, and SecurePlayerPrefs read back through them.
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void SaveIsReadBackAndADamagedSaveFallsBackToTheBackup()
    {
        TestWorld.Fresh();
        string file = Path.Combine(Application.persistentDataPath, "playerdata.save");
        Assert.Equal(0, SecurePlayerPrefs.GetInt("Level1Unlocked"));
        Assert.False(SecurePlayerPrefs.HasKey("Level1Unlocked"));

        SecurePlayerPrefs.SetInt("Level1Unlocked", 1);
        SecurePlayerPrefs.Save();
        Assert.DoesNotContain("Level1Unlocked", File.ReadAllText(file));
        Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(file + "backup"));
        TestWorld.ReloadPrefs();
        Assert.Equal(1, SecurePlayerPrefs.GetInt("Level1Unlocked"));
        Assert.Equal(0f, SecurePlayerPrefs.GetFloat("Level1Unlocked"));
        Assert.Equal("", SecurePlayerPrefs.GetString("Level1Unlocked"));

        // A cut-off save reads the backup; with the backup damaged too, the data resets.
        File.WriteAllBytes(file, new byte[9]);
        TestWorld.ReloadPrefs();
        Assert.Equal(1, SecurePlayerPrefs.GetInt("Level1Unlocked"));
        File.WriteAllBytes(file + "backup", new byte[9]);
        TestWorld.ReloadPrefs();
        Assert.Equal(0, SecurePlayerPrefs.GetInt("Level1Unlocked"));
    }
}
