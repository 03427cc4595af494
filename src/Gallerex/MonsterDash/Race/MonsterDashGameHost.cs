/*
 * Singleton race clock. While a race runs, it adds each frame's delta to a race time and, in
 * multiplayer mode, sends a RACE_TIME_TICK about once per second. StartRace and EndRace both zero
 * the clocks and flip the running flag. UpdateRaceTime overwrites the race time, and accumulation
 * then continues from the new value.
 */
using UnityEngine;
using Gallerex.MonsterDash;
using Gallerex.MonsterDash.Start;
using Gallerex.MonsterDash.Master;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Http.Packet;
using Gallerex.MonsterDash.Race;
using Gallerex.Sdk.Net;
using Gallerex.Sdk.Http;
using Gallerex.Sdk.Audio;
using System;
using Gallerex.MonsterDash.Preparation;

namespace Gallerex.MonsterDash.Race {
    public class MonsterDashGameHost : GameHost{
        /// <summary>
        /// The gap in seconds that must be strictly exceeded between ticks.
        /// </summary>
        private const float PULSE_DURATION = 1.0f;
        private float raceTime;
        private float durationTime;
        private bool isRaceStarted;
        // ------------------------
        protected MonsterDashGameHost(){
            // no code
        }
        // ------------------------
        private static MonsterDashGameHost instance = new MonsterDashGameHost();
        // ------------------------
        public static MonsterDashGameHost Instance{
            // The single instance is created eagerly when the class loads. The constructor is
            // protected, so this getter is the normal way in.
            get{ return instance; }
        }
        // ------------------------
        public void StartRace(){
            raceTime = durationTime = 0;
            isRaceStarted = true;
        }
        // ------------------------
        public void EndRace(){
            raceTime = durationTime = 0;
            isRaceStarted = false;
        }
        // ------------------------
        public void UpdateRaceTime(float updateTime){
            // Only raceTime changes; durationTime keeps counting toward the next tick.
            raceTime = updateTime;
        }
        // ------------------------
        public GameController.Mode mode{
            get; set;
        }
        //Here is the main loop code because this is Singleton pattern.
        public override void Update(int userId, float delta){
            if(isRaceStarted){
                raceTime += delta;
                durationTime += delta;
                switch (mode){
                // Single mode only advances the clocks. Modes with no case do the same.
                case GameController.Mode.Single:
                    break;
                case GameController.Mode.Multi:
                // The comparison is strict. With delta 0.25, durationTime is 1.0 after four frames
                // and does not send. The fifth frame (1.25) sends and resets to 0, dropping the
                // 0.25 overshoot, so ticks land slightly later than once per second.
                if (PULSE_DURATION < durationTime){
                    Send(new AnnouncePacketRaceTimeTick(userId, raceTime));
                    durationTime=0;
                }
                    break;
                }
            }
        }
        // ------------------------
        public override void Dispose(){
            // Stops the clock before the base class disposes.
            EndRace();
            base.Dispose();
        }
    }
}
