using System;

using CodeStage.AntiCheat.ObscuredTypes;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;





/// <summary>
/// [사용자 정보] 터렛(대포) 정보
/// </summary>
public class player_turret : MonoBehaviour {
        #region property
        /// <summary>
        /// 터렛 번호
        /// </summary>
        [SerializeField]
        private ObscuredInt no;
        /// <summary>
        /// 기본 차원에서의 레벨(캐럭터 레벨 등에 영향이 없음)
        /// </summary>
        private ObscuredInt lv_base;
        /// <summary>
        /// 병렬 차원에서의 레벨(캐럭터 레벨 등에 영향이 없고 어느 차원으로 가도 캐릭터 레벨 등에 독립적임)
        /// </summary>
        private ObscuredInt lv_parallel;
        /// <summary>
        /// 테마에 따른 터렛 스킨!
        /// </summary>
        public data_skin.Type skinType;
        #endregion
        #region refresher functions
        /// <summary>
        /// 사용자 정보를 불러오기 위해 이 게임오브젝트가 만들어져야만 불러져서 시작함
        /// </summary>
        private void Awake( ) {
                Refresher.Save.AddListener(Save);
                Refresher.Load.AddListener(Load);
        }
        #endregion
        #region method
        /// <summary>
        /// 차원별 json에 따른 key
        /// </summary>
        private string turret_key {
                get {
                        // The key depends on is_base_dimension(false), while lv checks
                        // dimension_state directly; both take Base and Fake_Base as the base world.
                        if(player.ins.dimension.is_base_dimension(false)) return "turret";
                        else return "turret_parallel";
                }
        }
        #endregion
        #region status method
        /// <summary>
        /// 터렛의 레벨
        /// </summary>
        public ObscuredInt lv {
                get {
                        // The Base and Fake_Base states use the base level; every other state
                        // uses the parallel level.
                        if(player.ins.dimension.dimension_state == player_dimension.Dimension_State.Base || player.ins.dimension.dimension_state == player_dimension.Dimension_State.Fake_Base)
                                return lv_base;
                        else
                                return lv_parallel;
                }
                set {
                        if(player.ins.dimension.dimension_state == player_dimension.Dimension_State.Base || player.ins.dimension.dimension_state == player_dimension.Dimension_State.Fake_Base)
                                lv_base = value;
                        else
                                lv_parallel = value;
                }
        }
        /// <summary>
        /// 레벨에 따른 현재 dps(초당 데미지)를 구함
        /// </summary>
        public double dps(int lv) {
                // A turret that is locked by rank deals zero damage, whatever its stored level.
                if(!canUse) return 0;
                else return player.ins.character.dps_character * dps_mult(lv) * (1 + player.ins.skin.Get_Stat(skinType).multSum);
        }
        /// <summary>
        /// 터렛 자체의 dps 곱셈 수치 구하기
        /// </summary>
        public float dps_mult(int lv) {
                // Only the per-level part is scaled by enhancement; dps_base is added unscaled.
                // For example, base 1, mult 0.5, lv 4 and enhance 0.5 gives 1 + 0.5*4*1.5 = 4.
                return (float)data.ins.setting.turret[no].dps_base + (float)data.ins.setting.turret[no].dps_mult * lv
                        * (1 + player.ins.enhance.Get_stat_now(data.ins.setting.turret[no].enhance));
        }
        /// <summary>
        /// 레벨에 따른 현재 데미지 계산
        /// </summary>
        public double damage {
                // Damage per shot equals dps times the attack interval. For example, 10 dps with a
                // 0.5 s term gives 5.
                get { return dps(lv) * (float)data.ins.setting.turret[no].attack_term; }
        }
        /// <summary>
        /// 현재 터렛을 업그레이드가 강화할 수 있는 상태인가
        /// </summary>
        public bool canUpgrade {
                get {
                        // 업그레이드 하기 전에 사용가능 유무
                        if(!canUse) return false;
                        //
                        if(lv >= player.ins.status.overLv_max_now())
                                return false;
                        else if(!player.ins.currency.Get_dic("cur_gold").Can_Use(data.ins.setting.turret[no].gold_need(lv)))
                                return false;
                        else
                                return true;
                }
        }
        /// <summary>
        /// 터렛이 사용가능할까요
        /// </summary>
        public bool canUse {
                get {
                        // Availability depends only on the base rank, so it is the same in both
                        // dimensions.
                        return player.ins.character.base_rank >= data.ins.setting.turret[no].need_rank;
                }
        }
        #endregion
        #region control method
        /// <summary>
        /// 터렛 상태 읽어오기
        /// </summary>
        public void Load( ) {
                // Both levels start at 1, so a turret with no save entry has level 1 in each
                // dimension.
                lv_base = lv_parallel = 1;
                // Both dimension tables are always read, whatever the current dimension, so each
                // level survives a dimension switch.
                if(player.ins.json["turret"][no.ToString()]["lv"] != null) lv_base = player.ins.json["turret"][no.ToString()]["lv"].AsInt;
                if(player.ins.json["turret_parallel"][no.ToString()]["lv"] != null) lv_parallel = player.ins.json["turret_parallel"][no.ToString()]["lv"].AsInt;
        }

        /// <summary>
        /// 터렛 상태 저장
        /// </summary>
        public void Save( ) {
                // Both levels are always written, so the dimension that is not active keeps its
                // value.
                player.ins.json["turret"][no.ToString()]["lv"].AsInt = lv_base;
                player.ins.json["turret_parallel"][no.ToString()]["lv"].AsInt = lv_parallel;
        }

        public void reset_parallel_turret( ) {
                // Only the parallel level is reset; the base level is left unchanged.
                lv_parallel = 1;
        }

        /// <summary>
        /// 터렛 업그레이드 함수
        /// </summary>
        public void Upgrade( ) {
                // 터렛을 사용할 수 없다면 함수를 종료함
                if(!canUse) return;

                // 최대 레벨이면 알림창 띄우고 함수 종료
                if(lv >= player.ins.status.overLv_max_now()) {
                        // The checks below repeat canUpgrade, but each failure here shows its own
                        // alert.
                        ui.ins.alert.alert("alert_lvMax", true);
                        return;
                }
                // 골드가 충분하지 않으면 알림창 띄우고 함수 종료
                if(!player.ins.currency.Get_dic("cur_gold").Can_Use(data.ins.setting.turret[no].gold_need(lv))) {
                        // 골드가 적습니다! 알림창 띄우기
                        ui.ins.alert.alert("alert_no_gold", true);
                        // Gold is spent only after both checks pass, so a failed upgrade costs
                        // nothing.
                        return;
                }
                // 재화 소모
                player.ins.currency.Get_dic("cur_gold").Use(data.ins.setting.turret[no].gold_need(lv));
                // 레벨 1 추가
                lv++;
                // 애니메이션 실행
                anim.ins.turret[no].Anim_Play(anim_turret.State.upgrade);
                // 소리재생
                sound.ins.Play_Sfx("sfx_fx_upgrade");
                // UI 갱신
                Refresher.UI.Invoke();
        }
        #endregion
        #region godmodding
        /// <summary>
        /// godmod) lv_max 레벨로 업그레이드 함!
        /// </summary>
        public void Godmod_LvMax( ) {
                // This does nothing unless godmod is enabled.
                if(!godmod.ins.isGodmod) return;

                // 강제로 레벨 레벨 맥스로 올려버림
                lv = player.ins.status.overLv_max_now();
        }
        #endregion
}
