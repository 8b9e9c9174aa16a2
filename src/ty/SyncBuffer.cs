/*
 * Keyframe playback for synced transforms: frames queue up, and each update advances an elapsed
 * clock that lerps position and scale from the last reached frame toward the head frame over that
 * frame's duration. SyncBuffer is a component front end exposing position and rotation, and
 * PlayerSyncObjectObjPosRotScale queues incoming network frames into its own buffer through
 * setFrame.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ty
{
    /// <summary>
    /// 同步帧插值：每个关键帧在它的间隔时间里从上一个位置、缩放插值过去
    /// </summary>
    public class SyncBuffer_transform
    {
        /// <summary>
        /// time is how long the move from the previous frame to this one takes.
        /// </summary>
        class Keyframe
        {
            public float time;
            public Vector3 scale;
            public Vector3 position;
            public Quaternion rotation;
        }

        readonly List<Keyframe> _frames = new List<Keyframe>();
        bool _hasState;
        /// <summary>
        /// Time spent so far on the head frame; leftover time carries into the next frame.
        /// </summary>
        float _played;
        Vector3 _fromScale;
        Vector3 _fromPosition;

        public Vector3 Position { get; private set; }
        public Quaternion Rotation { get; private set; } = Quaternion.identity;
        public Vector3 Scale { get; private set; } = Vector3.one;

        public bool HasKeyframes
        {
            get { return _frames.Count > 0; }
        }

        public void AddKeyframe(float interpolationTime, Vector3 scale, Vector3 position, Quaternion rotation)
        {
            if (!_hasState)
            {
                // 第一帧直接到位
                _hasState = true;
                // Zero duration makes the first UpdatePlayback jump straight to this pose, because
                // elapsed time is not below 0.
                interpolationTime = 0;
                _fromScale = scale;
                _fromPosition = position;
            }
            _frames.Add(new Keyframe { time = interpolationTime, scale = scale, position = position, rotation = rotation });
        }

        public void UpdatePlayback(float deltaTime)
        {
            _played += deltaTime;
            while (_frames.Count > 0)
            {
                Keyframe k = _frames[0];
                // Example: frames of 0.1 and 0.1 seconds with deltaTime 0.15 finish the first,
                // leave 0.05, and put the second at t = 0.5.
                if (_played < k.time)
                {
                    float t = _played / k.time;
                    Position = Vector3.Lerp(_fromPosition, k.position, t);
                    Rotation = k.rotation; // 旋转直接取目标帧（对象不转动）
                    Scale = Vector3.Lerp(_fromScale, k.scale, t);
                    return;
                }
                // Subtracting rather than zeroing keeps playback from drifting behind the sender's
                // timing.
                _played -= k.time;
                Position = _fromPosition = k.position;
                Rotation = k.rotation;
                Scale = _fromScale = k.scale;
                _frames.RemoveAt(0);
            }
            // With the queue drained, leftover time is discarded so the next frame starts from
            // zero while the last pose holds.
            _played = 0;
        }
    }

    /// <summary>
    /// 物理同步对象用的插值组件（只给出位置和旋转；旋转不插值）
    /// </summary>
    public class SyncBuffer : MonoBehaviour
    {
        readonly SyncBuffer_transform _buffer = new SyncBuffer_transform();

        public bool HasKeyframes { get { return _buffer.HasKeyframes; } }
        public Vector3 Position { get { return _buffer.Position; } }
        public Quaternion Rotation { get { return _buffer.Rotation; } }

        /// <summary>
        /// Only time, position, rotation and scale are used; angle, a and a_angle are ignored, and
        /// the buffer takes scale before position.
        /// </summary>
        public void AddKeyframe(float interpolationTime, Vector3 position, Quaternion rotation, Vector3 scale, Vector3 angle, Vector3 a, Vector3 a_angle)
        {
            _buffer.AddKeyframe(interpolationTime, scale, position, rotation);
        }

        public void UpdatePlayback(float deltaTime)
        {
            _buffer.UpdatePlayback(deltaTime);
        }
    }

    /// <summary>
    /// 玩家同步对象的基类（playerSyncObject决定谁发送、谁插值）
    /// </summary>
    public class PlayerSyncObjectObjPosRotScale : baseSyncObject
    {
        public float SendInterval = 0.05f;
        protected SyncBuffer_transform _syncBuffer;
        protected Transform _transform;
        protected float _timeSinceLastSync;

        void Awake()
        {
            _syncBuffer = new SyncBuffer_transform();
            _transform = transform;
        }

        /// <summary>
        /// Queues the frame for interpolation instead of moving the transform as the base setFrame
        /// does.
        /// </summary>
        public override void setFrame(Vector3 _EndPos, Quaternion q, Vector3 s, float jiangetime)
        {
            _syncBuffer.AddKeyframe(jiangetime, s, _EndPos, q);
        }
    }
}
