using UnityEngine;
using GoogleMobileAds.Api;

public class addon_admob : MonoBehaviour {

    BannerView banner;

    public TextAsset txt_exceptions;

    /// <summary>
    /// MARK:Initialize
    /// </summary>
    public void Initialize()
    {
        // This device model is only logged; the banner is still created.
        if(SystemInfo.deviceModel.Contains("SHV-E300"))
        {
            MyDebug.Log("ADMOB_EXCEPTION:" + SystemInfo.deviceModel);
        }
        
        //광고배너 광고단위 코드 설정
        string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";

        //배너 크기를 결정할 AdSize 객체
        AdSize bannerSize = new AdSize(320, 45);

        //미리 지정해둔 광고 단위 코드와 배너 크기, 배너 위치를 통해 BannerView 객체 생성
        banner = new BannerView(adUnitId, bannerSize, AdPosition.Bottom);

        //광고 불러오기 성공했을 때의 액션 설정
        banner.OnAdLoaded += OnAdLoaded;

        //광고 불러오기 실패했을 때의 액션 설정
        banner.OnAdFailedToLoad += OnAdFailedToLoad;

        AdRequest request = new AdRequest.Builder().Build(); //광고 불러오기 요청을 보내는 데에 사용되는 객체
        banner.LoadAd(request); //위에서 생성한 요청을 BannerView객체에 달아주어야 실제 광고를 불러올 수 있다
    }

    /// <summary>
    /// MARK:Show
    /// </summary>
    public void Show()
    {
        // Camera is told about the banner before the null check, even if Initialize was never
        // called.
        cam.ins.Set_Admob(true);
        if (banner != null)
        {
            banner.Show();
        }
    }

    /// <summary>
    /// MARK:Hide
    /// </summary>
    public void Hide()
    {

        cam.ins.Set_Admob(false);
        if (banner != null)
        {
            banner.Hide();
        }
    }

    void OnAdLoaded(object sender, System.EventArgs args)
    {
        MyDebug.Log(args);
    }

    void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MyDebug.Log(args.Message);
    }
}
