/*
 * Opens payment forms. Each CreatePaymentForm overload that takes data instantiates a fresh
 * paystation prefab from Resources, subscribes success and error callbacks on its controller, and
 * opens it with the data and the isSandbox flag. The callback-only overload instead stores the
 * callbacks and posts the user id to the server's getXsollaPayLoad request. On a successful reply
 * it calls TryGetToken, which subscribes those stored callbacks on a new controller.
 * InitPaystation opens a shop URL in the system browser, and SetToken and getToken keep a plain
 * token string.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Exception = System.Exception;
using XsollaSimpleJSON;

namespace Xsolla {
		public class XsollaSDK : MonoBehaviour {
			
			public CCPayment payment;		
			private string token = null;

			protected Action<XsollaResult> onSuccess;
			protected Action<XsollaError> onFailed;

			private static Action<XsollaResult> okHandler;
			private static Action<XsollaError> errorHandler;

			private static Action<XsollaResult> okHandlerFalse;
			private static Action<XsollaError> errorHandlerFalse;
			/// <summary>
			/// Both base URLs end with the access_token query key, so callers append only the raw
			/// token.
			/// </summary>
			private static string XSOLLA_SHOP_URL = "https://secure.xsolla.com/paystation2/?access_token=";
			private static string SANDBOX_SHOP_URL = "https://sandbox-secure.xsolla.com/paystation2/?access_token=";

			public bool isSandbox = true;
			
			// 토큰 가져오기
			public string getToken()
			{
				return token;
			}

			public string InitPaystation(string token)
			{
				// Builds the URL from the live base and the token, and also returns it to the
				// caller.
				String url = XSOLLA_SHOP_URL+token;

				Application.OpenURL (url);

				return url;
			}

			public void CreatePaymentForm (Action<XsollaResult> onSuccess, Action<XsollaError> onFailed)
			{
				// Stored in fields so the server reply, which arrives later, can hand them on
				// through TryGetToken.
				this.onSuccess = onSuccess;
				this.onFailed = onFailed;

				// 결제서버에 토큰 요청 ( 동시에 디벨로퍼페이로드 발급요청도함 ) 
				Action<int,string> response_act = delegate (int response_status_code, string www_data)
				{
					// A non-200 status, an empty body or a false success flag is dropped here, and
					// neither callback is invoked.
					if (response_status_code == 200 && !string.IsNullOrEmpty(www_data))
					{
						var json_res =  JSONNode.Parse(www_data);

						if(json_res["success"].AsBool)
						{
							TryGetToken((string)json_res["developerPayLoad"]);
						}
					}
				};

				// 서버 요청
				JSONClass sendObj = new JSONClass();
				sendObj["userId"] = addon.ins.social.id;

				addon.ins.ralvaren.Post(0, "getXsollaPayLoad", sendObj.ToString(), response_act);
			}

			void TryGetToken(string developerPayLoad)
			{
				// Every call instantiates another paystation object, so handlers attach to that
				// new controller and do not pile up on an earlier one.
				XsollaPaystationController controller = GetPaystationController();
				controller.OkHandler += onSuccess;

				controller.ErrorHandler += onFailed;
			}

			void SetToken(XsollaPaystationController controller, string token)
			{
				if (token != null)
				{
				string pui_url = string.Empty;

				if (isSandbox)
				{
				pui_url = SANDBOX_SHOP_URL+token;
				}
				else
				{
				pui_url = XSOLLA_SHOP_URL + token;
				}
				}
			  
			}

			public void CreatePaymentForm(InputField inputField)
			{
				XsollaPaystationController controller = GetPaystationController();
				// The input field's text is passed unchanged as the paystation data, and the
				// handlers only log.
				string data = inputField.text;
				
				controller.OkHandler += delegate (XsollaResult status) {
					Debug.Log("OkHandler 1 " + status);
				};

				controller.ErrorHandler += delegate (XsollaError error) {
					Debug.Log("ErrorHandler 2 " + error);
				};

				controller.OpenPaystation(data, isSandbox);

			}

			public void CreatePaymentForm(string data)
			{
				XsollaPaystationController controller = GetPaystationController();

				controller.OkHandler += delegate (XsollaResult status) {
					Debug.Log("OkHandler 1 " + status);
				};

				controller.ErrorHandler += delegate(XsollaError error)
				{
					Debug.Log("ErrorHandler 2 " + error);
				};

				controller.OpenPaystation(data, isSandbox);
			}

			public void CreatePaymentForm(string data, Action<XsollaResult> actionOk, Action<XsollaError> actionError)
			{
				XsollaPaystationController controller = GetPaystationController();

				controller.OkHandler += actionOk;

				controller.ErrorHandler += actionError;

				controller.OpenPaystation(data, isSandbox);
			}

			public void CreatePaymentForm(XsollaJsonGenerator generator, Action<XsollaResult> actionOk, Action<XsollaError> actionError)
			{
				// GetPrepared supplies the data string, which then follows the string overload.
				CreatePaymentForm(generator.GetPrepared(), actionOk, actionError);
			}

			public void DirectPayment(CCPayment payment)
			{
				payment.InitPaystation();
			}

			public void SetToken(string s)
			{
				token = s;
			}

			public void SetSandbox(bool b)
			{
				isSandbox = b;
			}

			private XsollaPaystationController GetPaystationController()
			{
				// The asset at this Resources path must be a GameObject carrying a
				// XsollaPaystationController, or the cast or GetComponent yields null.
				var prefab = Instantiate(Resources.Load("Prefabs/XsollaPaystation"));
				GameObject gameObject = prefab as GameObject;
				XsollaPaystationController controller = gameObject.GetComponent<XsollaPaystationController>();

				return controller;
			}
		}
	}
