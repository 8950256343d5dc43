/*
 * Holds an IMConfigRes in one public field, IMConfig, and nothing else.
 */
using LiteDB;
using Newtonsoft.Json;
using UnityEngine;
using XLua;

public class ConfigData
{
    public IMConfigRes IMConfig;


}
