/*
 * Turns UI keys into simplified Chinese or English text through one shared instance. init fills
 * both tables and must run before getWord returns any translation. Because Dictionary.Add throws
 * on a duplicate key, calling init a second time throws. isCn starts true and nothing in this
 * class changes it, so lookups use the Chinese table.
 */
using System.Collections.Generic;
using UnityEngine;

public class LangMgr
{
    // 单例
    private static LangMgr _instance = new LangMgr();

    // 词典，当key取不到对应的文本词条时，直接返回key
    private Dictionary<string, string> cn = new Dictionary<string, string>();
    private Dictionary<string, string> eng = new Dictionary<string, string>();


    // 是否是简体
    private bool isCn = true;

    // 禁用构造器，必须单例模式访问
    private LangMgr()
    {

    }

    public static LangMgr Instance()
    {
        return _instance;
    }

    /// <summary>
    /// Each key must be added once per table. A key placed in only one table falls back to the key
    /// text itself when that language is active.
    /// </summary>
    public void init()
    {
        cn.Add("LOADING...", "加载中...");
        cn.Add("POWER", "功率");
        cn.Add("SPEED", "速度");
        cn.Add("ACCELERATION", "加速度");

        cn.Add("BEETLE", "甲壳虫");
        cn.Add("TAXI", "出租车");
        cn.Add("INSECT", "昆虫车");
        cn.Add("MONSTER", "怪物车");
        cn.Add("SALOON", "轿车");
        cn.Add("SHELBY", "野马车");
        cn.Add("POLICE", "警车");
        cn.Add("HATCHBACK", "掀背车");
        cn.Add("MINICOOP", "拉力赛车");
        cn.Add("LIMO", "豪华轿车");
        cn.Add("BLUESHARK", "蓝鲨车");
        cn.Add("REDSHARK", "红鲨车");
        cn.Add("PRISONVAN", "囚车");
        cn.Add("TRUCK", "卡车");
        cn.Add("FIREBRIGADE", "消防车");

        cn.Add("PAUSED", "暂停");
        cn.Add("Out Of Battery!", "游戏结束了");
        cn.Add("FAILED", "失败");
        cn.Add("Game Over", "游戏失败");
        cn.Add("CLEARED", "胜利");
        cn.Add("SETTINGS", "设置");
        cn.Add("VOLUME", "音量调节");
        cn.Add("YOU WIN", "你赢了");

        eng.Add("LOADING...", "LOADING...");
        eng.Add("POWER", "POWER");
        eng.Add("SPEED", "SPEED");
        eng.Add("ACCELERATION", "ACCELERATION");

        eng.Add("BEETLE", "BEETLE");
        eng.Add("TAXI", "TAXI");
        eng.Add("MONSTER", "MONSTER");
        eng.Add("INSECT", "INSECT");
        eng.Add("SALOON", "SALOON");
        eng.Add("SHELBY", "SHELBY");
        eng.Add("POLICE", "POLICE");
        eng.Add("HATCHBACK", "HATCHBACK");
        eng.Add("MINICOOP", "MINICOOP");
        eng.Add("LIMO", "LIMO");
        eng.Add("BLUESHARK", "BLUESHARK");
        eng.Add("REDSHARK", "REDSHARK");
        eng.Add("PRISONVAN", "PRISONVAN");
        eng.Add("TRUCK", "TRUCK");
        eng.Add("FIREBRIGADE", "FIREBRIGADE");

        eng.Add("PAUSED", "PAUSED");
        eng.Add("Out Of Battery!", "Out Of Battery!");
        eng.Add("FAILED", "FAILED");
        eng.Add("CLEARED", "CLEARED");
        eng.Add("SETTINGS", "SETTINGS");
        eng.Add("Game Over", "Game Over");
        eng.Add("VOLUME", "VOLUME");
        eng.Add("YOU WIN", "YOU WIN");

    }

    /// <summary>
    /// ContainsKey throws ArgumentNullException on a null key. Example: before init,
    /// getWord("POWER") returns "POWER", and after init it returns the cn entry.
    /// </summary>
    public string getWord(string key)
    {
        if (isCn)
        {
            if (cn.ContainsKey(key))
                return cn[key];
        }
        else
        {
            if (eng.ContainsKey(key))
                return eng[key];
        }
        // Unknown keys come back unchanged, so an untranslated label still shows its key.
        return key;
    }

}
