using System;
using UnityEngine;
/// <summary>
/// 游戏内使用常量
/// </summary>
public class GameConstants
{
    #region 游戏静态数据
    /// <summary>
    ///  曲线的帧数 10帧
    /// </summary>
    public const int FRAME_COUNT = 10;
    #endregion
    #region 策划的参数
    /// <summary>
    /// 开启显示debug 向
    /// </summary>
    public static bool IsShowCurse = false;

    /// <summary>
    /// 是否可以开枪
    /// </summary>
    public static bool IsCanShoot = true;

    /// <summary>
    /// 是否可以按键
    /// </summary>
    public static bool CanKey = true;
    #endregion
    #region 函数,策划可调
    /// <summary>
    /// 读表获得对应描述
    /// </summary>
    public static string GetSysTableString(int sysTipsID, params object[] args)
    {
        Debug.LogError("此处应读表 获得对应notice");
        return string.Format("", args);
    }
    /// <summary>
    /// 射线检测获得高度
    /// </summary>
    public static float RaycastHitGetY(float posX, float posZ)
    {
        RaycastHit hit;
        if (Physics.Raycast(new Vector3(posX, 500, posZ), new Vector3(0, -90, 0), out hit))
        {
            return hit.point.y;
        }
        Debug.Log("出生点y点错误，阻断性bug");
        return 0;
    }

    public static void Assert(object _obj,string msg = "该对象为空")
    {
        if(_obj == null)
        {
            throw new Exception("[Error] " + msg);
        }
    }

    /// <summary>
    /// 退出程序
    /// </summary>
	public static void Quit()
    {
        #if UNITY_EDITOR
            
        #else
            Application.Quit();
        #endif

    }
    #endregion
}
