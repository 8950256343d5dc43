/*
 * Coordinates video playback for home-screen items through a singleton. Callers register a per-key
 * "play next" callback, keyed by the extra string. Play attaches a player view to an item, reusing
 * a pooled view made for the same key when possible. End-of-video and error events from a view
 * call back into LoopReached or ErrorHandler, which advance through the registered callback.
 * OnHide and OnShow pause and resume the item that got a player most recently.
 */
using HotFix;
using UnityEngine;
using System.Collections.Generic;
using System;
using Core.Tool;
using UnityEngine.Video;

namespace Main.Model
{
    public class HomeItemVideoPlayModel : Singleton<HomeItemVideoPlayModel>
    {
        /// <summary>
        /// Pool of detached views returned by RemovePlayer and waiting for reuse.
        /// </summary>
        private List<UI_VideoPlayElement> _videoPlayElements;
        /// <summary>
        /// Records the key each view was created for, so pooled views are reused only for the same
        /// key. Entries are never removed.
        /// </summary>
        private Dictionary<UI_VideoPlayElement, string> _playerExtras = new Dictionary<UI_VideoPlayElement, string>();
        private Dictionary<string, Action<String>> _playNextAction = new Dictionary<string, Action<string>>();
        private PlayVideoProtocol _currentItem;
        private bool _pause;
        private string _currentExtra= "";

        public HomeItemVideoPlayModel()
        {
            _videoPlayElements = new List<UI_VideoPlayElement>();
        }
        
        /// <summary>
        /// Registering immediately fires the callback, which starts the first item for that key.
        /// </summary>
        public void PlayVideo(Action<String> playNext, string extra)
        {
            _playNextAction[extra] = playNext;
            _playNextAction[extra]?.CanInvoke()?.Invoke(extra);
            
        }

        public void Play(PlayVideoProtocol obj,string extra)
        {
            // Also skips objects whose ToString yields "null", not only real nulls.
            if (obj == null || obj.ToString().Equals("null"))
            {
                return;
            }

            // An unavailable video is treated as finished, so the sequence moves to the next item.
            if (!obj.VideoAvaliable())
            {
                LoopReached(null,extra);
                return;
            }
            
            // An item that already owns a view just resumes, and the current item is not updated.
            if (obj.ContainPlayer())
            {
                obj.Play();
                return;
            }
            
            var view = GeneratePlayer(extra);
            _currentItem = obj;
            _currentExtra = extra;
            view.Show();
            obj.AddPlayer(view);
            obj.Play();
        }
        
        public void Pause(PlayVideoProtocol obj)
        {
            if (obj == null || obj.ToString().Equals("null"))
            {
                return;
            }
            obj.Pause();
        }

        public void Stop(PlayVideoProtocol obj)
        {
            if (obj == null || obj.ToString().Equals("null"))
            {
                return;
            }
            obj.Stop();
        }
        
        /// <summary>
        /// The detached view is stopped, unparented and hidden before pooling, so a reused view
        /// starts from a clean state.
        /// </summary>
        public void RemovePlayer(PlayVideoProtocol obj)
        {
            if (obj == null || obj.ToString().Equals("null"))
            {
                return;
            }

            var view = obj.RemovePlayer();
            if (view == null)
            {
                return;
            }
            view.Stop();
            view.transform.SetParent(null,false);
            view.Hide();
            _videoPlayElements.Add(view);
        }
        
        
        private UI_VideoPlayElement GeneratePlayer(String extra)
        {
            // Takes the most recently pooled view with a matching key, otherwise creates one wired
            // to this model's callbacks.
            var index = _videoPlayElements.FindLastIndex(v => _playerExtras.TryGetValue(v, out var e) && e == extra);
            if (index >= 0)
            {
                var tempView = _videoPlayElements[index];
                _videoPlayElements.RemoveAt(index);
                return tempView;
            }
            var newView = UI_VideoPlayElement.Create(LoopReached,ErrorHandler,extra);
            _playerExtras[newView] = extra;
            return newView;
        }

        
        /// <summary>
        /// Errors advance to the next item even while hidden, unlike LoopReached.
        /// </summary>
        private void ErrorHandler(VideoPlayer source, string message,string extra)
        {
            if (_playNextAction.ContainsKey(extra))
            {
                _playNextAction[extra]?.CanInvoke()?.Invoke(extra);
            }    
        }


        private void LoopReached(VideoPlayer source, String extra)
        {
            if (string.IsNullOrEmpty(extra))
            {
                return;
            }

            // While hidden, reaching the end re-pauses the current item instead of advancing.
            if (_pause)
            {
                Pause(_currentItem);
                return;
            }
            if (_playNextAction.ContainsKey(extra))
            {
                _playNextAction[extra]?.CanInvoke()?.Invoke(extra);
            }
        }

        public void OnHide()
        {
            _pause = true;
            Pause(_currentItem);
        }
        
        /// <summary>
        /// After DoLogout, _currentItem is null, so this resumes nothing.
        /// </summary>
        public void OnShow()
        {
            _pause = false;
            Play(_currentItem,_currentExtra);
        }

        /// <summary>
        /// Clears callbacks and the current item but keeps the pooled views and their keys.
        /// </summary>
        public void DoLogout()
        {
            _playNextAction.Clear();
            _currentItem?.Stop();
            _currentItem = null;
            _currentExtra = "";
        }

    }
}
