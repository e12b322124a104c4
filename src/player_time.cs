using System;

using CodeStage.AntiCheat.ObscuredTypes;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;




/// <summary>
/// player의 시간 처리를 담당하는 코드
/// </summary>
public class player_time : MonoBehaviour {
        /// <summary>
        /// 초를 계산할 시간(초 단위)
        /// </summary>
        private float sec = 0;
        /// <summary>
        /// 마지막으로 저장한 때의 실행 시간(초 단위)
        /// </summary>
        private float realtime_saved = 0;
        /// <summary>
        /// 실제로 경과하는 시간(초 단위)
        /// </summary>
        public ObscuredDouble passed { get; protected set; }
        /// <summary>
        /// 로컬에 기록된 마지막 시간
        /// </summary>
        public ObscuredDouble saved { get; protected set; }
        /// <summary>
        /// 서버에 기록된 마지막 시간
        /// </summary>
        public ObscuredDouble loaded { get; protected set; }

        /// <summary>
        /// 시스템 시간을 읽어서 초 단위로 변환
        /// </summary>
        public double dateTime_now {
                get {
                        // Seconds are counted from a fixed epoch, and a clock set before that
                        // epoch yields zero, so the value is never negative.
                        double sec = DateTime.Now.Subtract(new DateTime(2016, 7, 1)).TotalSeconds;
                        if(sec < 0) sec = 0;
                        return sec;
                }
        }

        /// <summary>
        /// 게임에 필요한 사항 불러오기
        /// </summary>
        private void Load( ) {
                passed = 0;
                // A missing "passed" entry leaves play time at zero, which is the state of a fresh
                // save.
                if(player.ins.json["time"]["passed"] != null) passed = player.ins.json["time"]["passed"].AsDouble;
                //
                saved = dateTime_now;
                // Without a stored "saved" value, the current system time is used as the starting
                // point.
                if(player.ins.json["time"]["saved"] != null) saved = player.ins.json["time"]["saved"].AsDouble;
        }

        /// <summary>
        /// 게임에 필요한 사항들을 저장하기 전에 필요한 코드(capped_time 제외)
        /// </summary>
        private void Save( ) {
                // 시스템에서 저장된 시간이 실제 플레이 타임보다 적으면 실제 시간으로 저장함
                if(dateTime_now > saved) saved = dateTime_now;
                // 시스템에서 저장된 시간이 실제 플레이 시간보다 높으면 그 시간을 바탕으로 플레이 시간만큼 저장함
                else saved += Time.realtimeSinceStartup - realtime_saved; // 바탕 시간을 적용시킨 시간으루 저장
                realtime_saved = Time.realtimeSinceStartup;
                //
                player.ins.json["time"]["passed"].AsDouble = passed;
                // Play time and the last saved time are written together, so a later Load restores
                // both from the same save.
                player.ins.json["time"]["saved"].AsDouble = saved;
        }

        /// <summary>
        /// 매 프레임마다 경과 시간을 더하고, 1초가 지날 때마다 초 단위 처리를 불러주는 함수
        /// </summary>
        private void Update_time( ) {
                // 계산된 경과 시간
                float e_time = Time.deltaTime * godmod.ins.time_mult;
                // While haste is active, the elapsed time is multiplied again by its current
                // multiplier, so play time runs faster than real time.
                if(player.ins.skill.dic[data.ins.skill.haste].isOn) e_time *= player.ins.skill.Get_mult_now(data.ins.skill.haste);
                // 만약 다음 연산 결과가 최대 실수값 이상이 되면 최대 실수값으로
                if(double.MaxValue - passed < e_time) passed = double.MaxValue;
                // 다음 연산 결과가 최대 실수값 이하라면 기존처럼 처리
                else passed = passed + e_time;
                //
                sec += e_time;
                // At most one second is handled per frame. With large multipliers the remainder
                // carries over, so Sec fires once per frame until it catches up.
                if(sec >= 1) {
                        // 정확도를 위해 1 * n 단위로 올림
                        sec--;
                        // 1초마다 해줘야할 처리
                        Refresher.Sec.Invoke();
                }
        }

        private void Awake( ) {
                // Registration happens in Awake so the handlers are attached before any Save or
                // Load broadcast.
                Refresher.Save.AddListener(Save);
                Refresher.Load.AddListener(Load);
        }

        private void Update( ) {
                // Time does not advance until the player data has loaded, so passed is never added
                // to before Load sets it.
                if(!player.isLoaded) return;
                Update_time();
        }

}
