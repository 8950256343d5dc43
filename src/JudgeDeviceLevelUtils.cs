/*
 * Rates an Android device as Low, Middle or High from a JSON string of hardware facts, and rates
 * an iOS device from its model identifier string. On Android the CPU name is first sorted into a
 * brand by keyword. The digits in the name are then looked up in that brand's table. A level found
 * there is capped by the RAM tier. When no level is found, the rating falls back to the RAM and
 * CPU clock tiers alone. Every helper is a pure static function, so the class keeps no state and
 * calls need no particular order.
 */
using System;
using System.Text.RegularExpressions;

public static class JudgeDeviceLevelUtils
{
    /// <summary>
    /// Brand buckets chosen by keyword in GetCpuBrand; Unknown sends the Android rating to the RAM
    /// and clock fallback.
    /// </summary>
    public enum CpuBrand
    {
        Snapdragon = 0,
        MTK = 1,
        HuaWei = 2,
        Unknown = 3
    }

    public static DeviceLevel JudgeDeviceLevelByHardwareInfo(string jsonInfo)
    {
        DeviceLevel deviceLevel = DeviceLevel.Unknown;
        // Any other runtime platform logs a warning and gets Unknown, even when jsonInfo is
        // supplied.
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
        {
            if (string.IsNullOrEmpty(jsonInfo))
            {
                return DeviceLevel.Unknown;
            }

            // The cpuHz and memory values are read as text and then parsed as numbers, so their
            // text must hold a plain integer.
            LitJson.JsonData jsonObj = LitJson.JsonMapper.ToObject(jsonInfo);
            string cpuName = jsonObj["cpuName"].ToString();
            int cpuHz = int.Parse(jsonObj["cpuHz"].ToString());
            long memory = long.Parse(jsonObj["memory"].ToString());
            string gpuName = jsonObj.HasKey("gpuName") ? jsonObj["gpuName"].ToString() : string.Empty;

            // GetCpuBrand only returns a known brand when the name holds a digit, which the
            // per-brand parsers need.
            var cpuBrand = GetCpuBrand(cpuName);
            NorrovelDebug.InfoPurple("【DeviceLevel】 Cpu品牌 ：" + cpuBrand + ", Cpu 型号 ：" + cpuName);
            if (cpuBrand != CpuBrand.Unknown)
            {
                switch (cpuBrand)
                {
                    case CpuBrand.Snapdragon:
                        deviceLevel = GetDeviceLevelBySnapdragon(cpuName);
                        break;
                    case CpuBrand.MTK:
                        deviceLevel = GetDeviceLevelByMTK(cpuName);
                        break;
                    case CpuBrand.HuaWei:
                        deviceLevel = GetDeviceLevelByHuaWei(cpuName);
                        break;
                    default:
                        break;
                }
            }
            // The RAM tier is worked out before branching because both the table path and the
            // fallback path use it.
            int jRamLevel = JudgeMemory(memory);
            //通过CPU型号解析无果，则使用ram、cpu主频判定
            if (deviceLevel == DeviceLevel.Unknown)
            {
                int jCpuHzLevel = JudgeCPUHz(cpuHz);
                // Fallback with no table match: for example memory 5000 gives RAM tier 3 and cpuHz
                // 2200 gives clock tier 2, so the second test returns Middle. Memory 8000 with
                // cpuHz 2600 gives tiers 4 and 3, so the result is High. Any clock at or below
                // 1600 gives Low whatever the RAM.
                if (jRamLevel == 0 || jRamLevel == 1 || jCpuHzLevel == 0)
                {
                    return DeviceLevel.Low;
                }

                // Clock tier 0 has already returned above, so RAM tiers 2 and 3 always end here as
                // Middle.
                if (jRamLevel == 2 || jRamLevel == 3)
                {
                    if (jCpuHzLevel >= 1)
                    {
                        return DeviceLevel.Middle;
                    }
                }

                if (jRamLevel > 3)
                {
                    if (jCpuHzLevel > 2)
                    {
                        return DeviceLevel.High;
                    }
                    return DeviceLevel.Middle;
                }
            }
            else
            {
                // A table level is only kept when RAM backs it: High needs more than 4000 (tier 3
                // or above), and Middle needs more than 3000 (tier 2 or above). Otherwise the
                // level drops one step.
                switch (deviceLevel)
                {
                    case DeviceLevel.High:
                        if (jRamLevel >= 3)
                        {
                            return DeviceLevel.High;
                        }
                        return DeviceLevel.Middle;

                    case DeviceLevel.Middle:
                        if (jRamLevel >= 2)
                        {
                            return DeviceLevel.Middle;
                        }
                        return DeviceLevel.Low;

                    // Low and Low2 come back unchanged, since RAM is only used to lower a table
                    // result.
                    case DeviceLevel.Low:
                    case DeviceLevel.Low2:
                        return deviceLevel;

                    default:
                        break;
                }
            }
        }
        else
        {
            NorrovelDebug.WarningRed("机型判定只支持Android平台，当前平台是：" + UnityEngine.Application.platform);
        }

        return DeviceLevel.Unknown;
    }

    /// <summary>
    /// 检测ram
    /// ram 内存大小
    /// return 0（2G以下），1（2-3G），2（3-4G），3（4-6G），4（6G以上）
    /// </summary>
    private static int JudgeMemory(long ramMB)
    {
        int level = -1;
        // Bounds are inclusive: 2000 gives 0, 2001 gives 1 and 6001 gives 4. The starting -1 is
        // always overwritten.
        if (ramMB <= 2000)
        {
            level = 0;
        }
        else if (ramMB <= 3000)
        {
            level = 1;
        }
        else if (ramMB <= 4000)
        {
            level = 2;
        }
        else if (ramMB <= 6000)
        {
            level = 3;
        }
        else
        {
            level = 4;
        }
        return level;
    }

    /// <summary>
    /// 检测cpu主频
    /// freq CPU主频 单位MHZ
    /// return 0（1.6GHZ以下),1(1.6-2GHZ),2(2-2.5GHZ),3(2.5GHZ以上)
    /// </summary>
    private static int JudgeCPUHz(int freqMHz)
    {
        int level = -1;
        // Bounds are inclusive: 1600 gives 0, 2500 gives 2 and 2501 gives 3.
        if (freqMHz <= 1600)
        {
            level = 0;
        }
        else if (freqMHz <= 2000)
        {
            level = 1;
        }
        else if (freqMHz <= 2500)
        {
            level = 2;
        }
        else
        {
            level = 3;
        }

        return level;
    }

    private static CpuBrand GetCpuBrand(string cpuName)
    {
        // The keyword groups are tried in order, and only the first matching group is checked for
        // digits. A name that matches a group but has no digit returns Unknown without trying the
        // later groups.
        if (cpuName.ToLower().Contains("qualcomm") || cpuName.ToLower().Contains("snapdragon"))
        {
            // Stripping every non-digit run leaves only the digits, so an empty result means the
            // name holds no digit.
            if (!string.IsNullOrEmpty(Regex.Replace(cpuName, "[^0-9]+", "")))
            {
                return CpuBrand.Snapdragon;
            }
        }
        else if (cpuName.ToLower().Contains("hisilicon") || cpuName.ToLower().Contains("kirin"))
        {
            if (!string.IsNullOrEmpty(Regex.Replace(cpuName, "[^0-9]+", "")))
            {
                return CpuBrand.HuaWei;
            }
        }
        else if (cpuName.ToLower().Contains("dimensity") || cpuName.ToLower().Contains("mt") || cpuName.ToLower().Contains("helio"))
        {
            if (!string.IsNullOrEmpty(Regex.Replace(cpuName, "[^0-9]+", "")))
            {
                return CpuBrand.MTK;
            }
        }
        return CpuBrand.Unknown;
    }

    private static DeviceLevel GetDeviceLevelBySnapdragon(string cpuName)
    {
        // All digits in the name are joined before parsing: "ab-8150" gives 8150 and so High,
        // while "v2 660" gives 2660, which is not listed and so comes back Unknown.
        var pureNum = int.Parse(Regex.Replace(cpuName, "[^0-9]+", ""));
        switch (pureNum)
        {
            case 845:
            //骁龙7系
            case 6150:
            case 7150:
            case 7250:
            //骁龙8系
            case 8150:
            case 8250:
            case 8998:
                return DeviceLevel.High;

            case 636:
            case 660:
            case 670:
            case 710:
            case 712:
            //骁龙6系
            case 6125:
            //骁龙8系
            case 8996:
                return DeviceLevel.Middle;

            //骁龙4系
            case 439:
            case 450:
            case 630:
            case 632:
            //骁龙8系
            case 810:
            case 812:
            case 825:
            case 826:
            case 830:
            case 874:
            case 8064:
            case 8084:
            case 8208:
            case 8909:
            case 8916:
            case 8917:
            case 8920:
            case 8936:
            case 8937:
            case 8939:
            case 8940:
            case 8952:
            case 8953:
            case 8956:
            case 8976:
            case 8992:
            case 8994:
            case 89092:
            case 89162:
            case 89392:
            case 8974:
                return DeviceLevel.Low;

            // Unknown here sends the caller to the RAM and clock fallback.
            default:
                return DeviceLevel.Unknown;
        }
    }

    private static DeviceLevel GetDeviceLevelByMTK(string cpuName)
    {
        return DeviceLevel.Unknown;
    }

    private static DeviceLevel GetDeviceLevelByHuaWei(string cpuName)
    {
        // Digits are joined the same way as for the other brand: "x 980" gives 980 and so High.
        var pureNum = int.Parse(Regex.Replace(cpuName, "[^0-9]+", ""));
        switch (pureNum)
        {
            case 980:
            case 985:
            case 990:
            case 810:
            case 820:
                return DeviceLevel.High;

            case 710:
            case 950:
            case 955:
            case 960:
            case 970:
                return DeviceLevel.Middle;

            case 650:
            case 655:
            case 658:
            case 659:
            case 620:
            case 910:
            case 920:
            case 925:
            case 928:
            case 930:
            case 935:
                return DeviceLevel.Low;

            default:
                return DeviceLevel.Unknown;
        }
    }

    public static DeviceLevel JudgeDeviceLevelByIOSPlatform(string platform)
    {
        // A missing identifier is treated as the middle tier, not as Unknown.
        if (StringExtention.IsNullOrEmpty(platform))
        {
            return DeviceLevel.Middle;
        }
        // Matching is by exact, case-sensitive string equality, so an identifier with any other
        // spelling skips both lists.
        if (platform.Equals("iPhone1,1")   //Iphone 2G 
            || platform.Equals("iPhone1,2") //Iphone 3G 
            || platform.Equals("iPhone2,1") //Iphone 3GS
            || platform.Equals("iPhone3,1") //Iphone 4
            || platform.Equals("iPhone3,2") //Iphone 4  
            || platform.Equals("iPhone3,3") //Iphone 4
            || platform.Equals("iPhone4,1") //Iphone 4S
            || platform.Equals("iPhone5,1") //Iphone 5
            || platform.Equals("iPhone5,2") //Iphone 5
            || platform.Equals("iPhone5,3") //Iphone 5C
            || platform.Equals("iPhone5,4") //Iphone 5C
            || platform.Equals("iPhone6,1") //Iphone 5S
            || platform.Equals("iPhone6,2") //Iphone 5S
            || platform.Equals("iPhone7,1") //Iphone 6 Plus
            || platform.Equals("iPhone7,2") //Iphone 6
            || platform.Equals("iPhone8,1") //Iphone 6S
            || platform.Equals("iPhone8,2") //Iphone 6S Plus
            || platform.Equals("iPhone8,4")) //iphone SE
        {
            // Only these listed identifiers reach this return; any identifier not in either list
            // also ends as Middle below.
            return DeviceLevel.Middle;
        }

        //主流机型 7~X
        if (platform.Equals("iPhone9,1")
            || platform.Equals("iPhone9,3")
            || platform.Equals("iPhone9,2")
            || platform.Equals("iPhone9,4")
            || platform.Equals("iPhone10,1")
            || platform.Equals("iPhone10,4")
            || platform.Equals("iPhone10,2")
            || platform.Equals("iPhone10,5")
            || platform.Equals("iPhone12,8")
            || platform.Equals("iPhone10,3")
            || platform.Equals("iPhone10,6")
            || platform.Equals("iPhone11,8") //iphone XR
            || platform.Equals("iPhone11,2") //iphone XS
            || platform.Equals("iPhone11,6") //iphone XS MAX
            || platform.Equals("iPhone11,4")
            || platform.Equals("iPhone12,1") //iphone 11
            || platform.Equals("iPhone12,3") //iphone 11 Pro
            || platform.Equals("iPhone12,5") //iphone 11 pro max
            ) // Iphone X
        {
            // Only the identifiers in the second list are rated High; all others fall through to
            // Middle.
            return DeviceLevel.High;
        }

        //Iphone 752Mb
        //Iphone 3GS 256Mb
        //Iphone 4 512Mb
        //Iphone 4S 768Mb
        //Iphone 5 1024Mb
        //Iphone 5C/5S 1024Mb
        //iphone 6 1024Mb
        //iphone 6 Plus/6S/6S plus 2048Mb
        //iphone SE 2048Mb
        //iphone 7/8  2048Mb
        //iphone 7p/8p 3072Mb
        //iphone X 3072Mb
        return DeviceLevel.Middle;
    }
}
