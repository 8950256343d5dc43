using System;

#if USE_UNI_LUA
using LuaAPI = UniLua.Lua;
using RealStatePtr = UniLua.ILuaState;
using LuaCSFunction = UniLua.CSharpFunctionDelegate;
#else
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
#endif

namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        public Google.Protobuf.MessageParser<SyncPlayerConnectStatus> __Gen_Delegate_Imp1127()
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;

                this.PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<SyncPlayerConnectStatus> __gen_ret = (Google.Protobuf.MessageParser<SyncPlayerConnectStatus>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<SyncPlayerConnectStatus>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public SyncPlayerConnectStatus __Gen_Delegate_Imp1128(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                SyncPlayerConnectStatus __gen_ret = (SyncPlayerConnectStatus)translator.GetObject(L, errFunc + 1, typeof(SyncPlayerConnectStatus));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public Google.Protobuf.MessageParser<Connect> __Gen_Delegate_Imp1129()
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;

                this.PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<Connect> __gen_ret = (Google.Protobuf.MessageParser<Connect>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<Connect>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public Connect __Gen_Delegate_Imp1130(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                Connect __gen_ret = (Connect)translator.GetObject(L, errFunc + 1, typeof(Connect));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public ConnectType __Gen_Delegate_Imp1131(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                ConnectType __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public void __Gen_Delegate_Imp1132(object p0, ConnectType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                this.PCall(L, 2, 0, errFunc);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        public Google.Protobuf.MessageParser<GameOver> __Gen_Delegate_Imp1133()
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;

                this.PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<GameOver> __gen_ret = (Google.Protobuf.MessageParser<GameOver>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<GameOver>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public GameOver __Gen_Delegate_Imp1134(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                GameOver __gen_ret = (GameOver)translator.GetObject(L, errFunc + 1, typeof(GameOver));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public Google.Protobuf.Collections.RepeatedField<GameoverPlayer> __Gen_Delegate_Imp1135(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                Google.Protobuf.Collections.RepeatedField<GameoverPlayer> __gen_ret = (Google.Protobuf.Collections.RepeatedField<GameoverPlayer>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.Collections.RepeatedField<GameoverPlayer>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public Google.Protobuf.MessageParser<GameoverPlayer> __Gen_Delegate_Imp1136()
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;

                this.PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<GameoverPlayer> __gen_ret = (Google.Protobuf.MessageParser<GameoverPlayer>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<GameoverPlayer>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public GameoverPlayer __Gen_Delegate_Imp1137(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                GameoverPlayer __gen_ret = (GameoverPlayer)translator.GetObject(L, errFunc + 1, typeof(GameoverPlayer));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public Google.Protobuf.MessageParser<AIRunawayRoom> __Gen_Delegate_Imp1138()
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;

                this.PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<AIRunawayRoom> __gen_ret = (Google.Protobuf.MessageParser<AIRunawayRoom>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<AIRunawayRoom>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public AIRunawayRoom __Gen_Delegate_Imp1139(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                AIRunawayRoom __gen_ret = (AIRunawayRoom)translator.GetObject(L, errFunc + 1, typeof(AIRunawayRoom));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public Google.Protobuf.Collections.RepeatedField<AIRunawayPlayer> __Gen_Delegate_Imp1140(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                Google.Protobuf.Collections.RepeatedField<AIRunawayPlayer> __gen_ret = (Google.Protobuf.Collections.RepeatedField<AIRunawayPlayer>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.Collections.RepeatedField<AIRunawayPlayer>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public Google.Protobuf.Collections.RepeatedField<AIRunawayCoin> __Gen_Delegate_Imp1141(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                Google.Protobuf.Collections.RepeatedField<AIRunawayCoin> __gen_ret = (Google.Protobuf.Collections.RepeatedField<AIRunawayCoin>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.Collections.RepeatedField<AIRunawayCoin>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public Google.Protobuf.MessageParser<AIRunawayCoin> __Gen_Delegate_Imp1142()
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;

                this.PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<AIRunawayCoin> __gen_ret = (Google.Protobuf.MessageParser<AIRunawayCoin>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<AIRunawayCoin>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public AIRunawayCoin __Gen_Delegate_Imp1143(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                AIRunawayCoin __gen_ret = (AIRunawayCoin)translator.GetObject(L, errFunc + 1, typeof(AIRunawayCoin));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public Google.Protobuf.MessageParser<AIRunawayPlayer> __Gen_Delegate_Imp1144()
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;

                this.PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<AIRunawayPlayer> __gen_ret = (Google.Protobuf.MessageParser<AIRunawayPlayer>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<AIRunawayPlayer>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public AIRunawayPlayer __Gen_Delegate_Imp1145(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                AIRunawayPlayer __gen_ret = (AIRunawayPlayer)translator.GetObject(L, errFunc + 1, typeof(AIRunawayPlayer));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public AIRunawayPlayer.Types.RoleType __Gen_Delegate_Imp1146(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                AIRunawayPlayer.Types.RoleType __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public void __Gen_Delegate_Imp1147(object p0, AIRunawayPlayer.Types.RoleType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                this.PCall(L, 2, 0, errFunc);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        public Google.Protobuf.MessageParser<FrameLog> __Gen_Delegate_Imp1148()
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;

                this.PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<FrameLog> __gen_ret = (Google.Protobuf.MessageParser<FrameLog>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<FrameLog>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public FrameLog __Gen_Delegate_Imp1149(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                FrameLog __gen_ret = (FrameLog)translator.GetObject(L, errFunc + 1, typeof(FrameLog));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public FrameHeader __Gen_Delegate_Imp1150(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                FrameHeader __gen_ret = (FrameHeader)translator.GetObject(L, errFunc + 1, typeof(FrameHeader));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public Google.Protobuf.Collections.RepeatedField<PerFrameLog> __Gen_Delegate_Imp1151(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                Google.Protobuf.Collections.RepeatedField<PerFrameLog> __gen_ret = (Google.Protobuf.Collections.RepeatedField<PerFrameLog>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.Collections.RepeatedField<PerFrameLog>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public Google.Protobuf.MessageParser<PerFrameLog> __Gen_Delegate_Imp1152()
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;

                this.PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<PerFrameLog> __gen_ret = (Google.Protobuf.MessageParser<PerFrameLog>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<PerFrameLog>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public PerFrameLog __Gen_Delegate_Imp1153(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                PerFrameLog __gen_ret = (PerFrameLog)translator.GetObject(L, errFunc + 1, typeof(PerFrameLog));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public Google.Protobuf.Collections.RepeatedField<PlayerInfo> __Gen_Delegate_Imp1154(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                Google.Protobuf.Collections.RepeatedField<PlayerInfo> __gen_ret = (Google.Protobuf.Collections.RepeatedField<PlayerInfo>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.Collections.RepeatedField<PlayerInfo>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public Google.Protobuf.Collections.RepeatedField<ChangeInfo> __Gen_Delegate_Imp1155(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                Google.Protobuf.Collections.RepeatedField<ChangeInfo> __gen_ret = (Google.Protobuf.Collections.RepeatedField<ChangeInfo>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.Collections.RepeatedField<ChangeInfo>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public MemoryInfo __Gen_Delegate_Imp1156(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                MemoryInfo __gen_ret = (MemoryInfo)translator.GetObject(L, errFunc + 1, typeof(MemoryInfo));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public Google.Protobuf.MessageParser<MemoryInfo> __Gen_Delegate_Imp1157()
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;

                this.PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<MemoryInfo> __gen_ret = (Google.Protobuf.MessageParser<MemoryInfo>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<MemoryInfo>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public Google.Protobuf.MessageParser<FrameHeader> __Gen_Delegate_Imp1158()
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;

                this.PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<FrameHeader> __gen_ret = (Google.Protobuf.MessageParser<FrameHeader>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<FrameHeader>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public Google.Protobuf.Collections.RepeatedField<GoldInfo> __Gen_Delegate_Imp1159(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                Google.Protobuf.Collections.RepeatedField<GoldInfo> __gen_ret = (Google.Protobuf.Collections.RepeatedField<GoldInfo>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.Collections.RepeatedField<GoldInfo>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public Google.Protobuf.Collections.RepeatedField<FramePlayerInfo> __Gen_Delegate_Imp1160(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                Google.Protobuf.Collections.RepeatedField<FramePlayerInfo> __gen_ret = (Google.Protobuf.Collections.RepeatedField<FramePlayerInfo>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.Collections.RepeatedField<FramePlayerInfo>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public Google.Protobuf.MessageParser<PlayerInfo> __Gen_Delegate_Imp1161()
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;

                this.PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<PlayerInfo> __gen_ret = (Google.Protobuf.MessageParser<PlayerInfo>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<PlayerInfo>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public PlayerInfo __Gen_Delegate_Imp1162(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                PlayerInfo __gen_ret = (PlayerInfo)translator.GetObject(L, errFunc + 1, typeof(PlayerInfo));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public Google.Protobuf.Collections.RepeatedField<float> __Gen_Delegate_Imp1163(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                Google.Protobuf.Collections.RepeatedField<float> __gen_ret = (Google.Protobuf.Collections.RepeatedField<float>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.Collections.RepeatedField<float>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public Google.Protobuf.MessageParser<ChangeInfo> __Gen_Delegate_Imp1164()
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;

                this.PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<ChangeInfo> __gen_ret = (Google.Protobuf.MessageParser<ChangeInfo>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<ChangeInfo>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public ChangeInfo __Gen_Delegate_Imp1165(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                ChangeInfo __gen_ret = (ChangeInfo)translator.GetObject(L, errFunc + 1, typeof(ChangeInfo));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public ChangeType __Gen_Delegate_Imp1166(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                ChangeType __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public void __Gen_Delegate_Imp1167(object p0, ChangeType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                this.PCall(L, 2, 0, errFunc);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        public Google.Protobuf.MessageParser<GoldInfo> __Gen_Delegate_Imp1168()
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;

                this.PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<GoldInfo> __gen_ret = (Google.Protobuf.MessageParser<GoldInfo>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<GoldInfo>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public GoldInfo __Gen_Delegate_Imp1169(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                GoldInfo __gen_ret = (GoldInfo)translator.GetObject(L, errFunc + 1, typeof(GoldInfo));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public Google.Protobuf.MessageParser<FramePlayerInfo> __Gen_Delegate_Imp1170()
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;

                this.PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<FramePlayerInfo> __gen_ret = (Google.Protobuf.MessageParser<FramePlayerInfo>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<FramePlayerInfo>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public FramePlayerInfo __Gen_Delegate_Imp1171(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                
                this.PCall(L, 1, 1, errFunc);
                FramePlayerInfo __gen_ret = (FramePlayerInfo)translator.GetObject(L, errFunc + 1, typeof(FramePlayerInfo));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        public string __Gen_Delegate_Imp1172(object p0, ActionInfo.Types.ActionType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                RealStatePtr L = luaEnv.rawL;
                int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = this.luaEnv.translator;
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                this.PCall(L, 2, 1, errFunc);
                string __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
    }
}
