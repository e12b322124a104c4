/*
 * Connects the player to a SendBird chat channel, sends and filters chat lines, and keeps a saved
 * block list of sender ids. Connect registers event handlers and then connects. Incoming messages
 * go through OnMessageRecieved, which drops blocked senders and parses the '<'-separated format
 * that Send produces. Every displayed line ends up in Add_Text, which appends to a capped list and
 * bumps ver. The block list is loaded from PlayerPrefs in Start, saved on pause and quit, and a
 * coroutine polls reachability every ten seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using SimpleJSON_Ex;

using SendBird;
using SendBird.Model;
using System;

public class addon_sendbird : MonoBehaviour {

	private const string APP_ID = "YOUR_SENDBIRD_APP_ID";

	/// <summary>
	/// id is read from addon.ins.social on every access and is not stored here.
	/// </summary>
	[HideInInspector]
	public string id{ get{ return addon.ins.social.id; } }
	public SendBird.Model.Channel channel{ get; private set; }
	public string room{ get; private set; }

	/// <summary>
	/// Anonymous number shown instead of the nickname in the QNA room; a new one is drawn on each
	/// Connect to that room.
	/// </summary>
	public int randomId;
	/// <summary>
	/// These values are compared with channel.url to choose the message format in Send and
	/// OnMessageRecieved.
	/// </summary>
	public const string KOREAN = "korean_android";
	public const string KOREAN_EVENT = "korean_event";
	/// <summary>
	/// Sender name that marks operator messages, which are shown in green with no sender and skip
	/// room filtering on KOREAN.
	/// </summary>
	public const string GMONLY = "<GMONLY>";
	private const string QNA = "#QNA";

	/// <summary>
	/// Load runs first so the block list is ready before any message arrives.
	/// </summary>
	private void Start () {
		Load ();
		StartCoroutine( checkNetworkConnection() );
	}
	private void OnApplicationQuit(){ Save (); Disconnect (); }
	private void OnApplicationPause( bool isPaused ){
		if( isPaused ){ Save (); }
	}

	public List<addon_sendbird_ban> list_ban = new List<addon_sendbird_ban>();
	/// <summary>
	/// Add_Ban refuses new entries once the count is above this value.
	/// </summary>
	private int list_ban_max = 50;
	/// <summary>
	/// Rebuilds list_ban from a JSON array of id/nickname objects; a missing or empty key leaves
	/// the list empty.
	/// </summary>
	private void Load(){
		string json = PlayerPrefs.GetString( "sendbird_ban" );

		this.list_ban = new List<addon_sendbird_ban>();
		if( !string.IsNullOrEmpty( json ) ){
			JSONNode jsonNode = JSONNode.Parse( json );
			for( int i = 0, i_max = jsonNode.Count; i < i_max; ++i ){
				this.list_ban.Add( new addon_sendbird_ban( jsonNode[i] ) );
			}
		}
	}
	private void Save(){
		JSONNode jsonNode = new JSONArray();
		for( int i = 0, i_max = this.list_ban.Count; i < i_max; ++i ){
			// In SimpleJSON, index -1 appends to the array.
			jsonNode[-1] = this.list_ban[i].toJson;
		}
		PlayerPrefs.SetString( "sendbird_ban", jsonNode.ToString() );
	}
	
	
	[HideInInspector]
	public List<addon_sendbird_message> list_message = new List<addon_sendbird_message>();
	/// <summary>
	/// Add_Text drops the oldest lines to keep list_message at this size.
	/// </summary>
	public int list_message_max;
	public bool isConnecting{ get; private set; }
	public bool isConnected{ get; private set; }
	/// <summary>
	/// Set in OnConnect; once it is set, checkNetworkConnection only records the state and no
	/// longer disconnects.
	/// </summary>
	private bool networkState_passCheck;
	private NetworkReachability networkState;
	public void Connect( string room, string channel ){
		// All rooms share the KOREAN channel, so a room name is needed to tag and filter messages.
		// A user id and a nickname are also required.
		if( channel == KOREAN && string.IsNullOrEmpty( room ) ){ return; }
		if( string.IsNullOrEmpty( this.id ) ){ return; }
		if( string.IsNullOrEmpty( addon.ins.social.nickname ) ){ return; }

		this.room = room;
		if( this.room == QNA ){
			this.randomId = UnityEngine.Random.Range( 0, 1000000 );
		}

		// Init, Login and Join run before the handler is set and Connect is called, so every event
		// reaches the handlers below.
		SendBirdSDK.Init( APP_ID );
		SendBirdSDK.Login( id, addon.ins.social.nickname );
		SendBirdSDK.Join( channel );

		SendBirdEventHandler handler = new SendBirdEventHandler();
		handler.OnConnect += delegate( object sender, OnConnectEventArgs e ) {
			// Clears the lines from any earlier connection.
			list_message.Clear();

			this.channel = e.Channel;
			MyDebug.print( this.channel.url );
			if( this.channel.url == KOREAN_EVENT ){
				Add_Text( string.Format( "<blue>{0}</blue> {1}", this.channel.name, stringFormat.get_language( "connected" ) ) );
			} else {
				Add_Text( string.Format( "<blue>{0}</blue> {1}", room, stringFormat.get_language( "connected" ) ) );
			}
			this.isConnected = true;
			this.isConnecting = false;
			networkState_passCheck = true;
		};
		handler.OnError += delegate( object sender, OnErrorEventArgs e ) {
			if( e.Exception != null ){
				Add_Text( e.Exception.StackTrace );
			}
			this.isConnected = false;
			this.isConnecting = false;
		};
		handler.OnChannelLeft += delegate( object sender, ChannelEventArgs e ) {
			this.Disconnect();
		};
		handler.OnMessageReceived += OnMessageRecieved;
		handler.OnBroadcastMessageReceived += delegate( object sender, MessageModelEventArgs e ) {
			var message = (e.Message as BroadcastMessage);
			Add_Text( string.Format( "<green>{0}</green>", message.message ) );
		};
		handler.OnSystemMessageReceived += delegate( object sender, MessageModelEventArgs e ) {
			if( this.channel.url == KOREAN_EVENT ){
				var message = (e.Message as SystemMessage);
				Add_Text( string.Format( "<green>{0}</green>", message.message ) );
			}
		};
		handler.OnAllDataReceived += delegate( object sender, AllDataReceivedEventArgs e ) {
		};
		handler.OnMessageDelivery += delegate( object sender, MessageDeliveryEventArgs e ) {
		};

		SendBirdSDK.SetEventHandler( handler );
		// isConnecting lets Disconnect stop an attempt that has not finished connecting.
		this.isConnecting = true;
		SendBirdSDK.Connect();
	}
	public void Disconnect(){
		// The SDK call and the notice run only for an open or pending connection, but the state is
		// reset in every case.
		if( this.isConnected || this.isConnecting ){
			SendBirdSDK.Disconnect();
			Add_Text( "Disconnected" );
		}
		this.isConnecting = false;
		this.isConnected = false;
		this.room = string.Empty;
		this.channel = null;
	}
    public void Send( string message ){
		// '<' separates fields, so it is replaced to stop user text from adding fields. Example on
		// KOREAN: room "r1", nickname "Kim" and text "hi" send "r1<Kim<hi". On KOREAN_EVENT the
		// same input sends "Kim<hi".
		message = message.Replace( '<', ' ' );

		string nickname = addon.ins.social.nickname;
		// Example: randomId 42 is sent as "000042".
		if( room == QNA ){ nickname = this.randomId.ToString("000000"); }

		if( channel.url == KOREAN_EVENT ){
			SendBirdSDK.SendMessage( string.Format( "{0}<{1}", nickname, message ) );
		} else if( channel.url == KOREAN ){
			SendBirdSDK.SendMessage( string.Format( "{0}<{1}<{2}", room, nickname, message ) );
		}
	}
	public void OnMessageRecieved( object sender, MessageModelEventArgs e ){
		Message message = e.Message as Message;
		string id = message.GetSenderId();

		if( this.Has_Ban( id ) ){ return; }

		if( channel.url == KOREAN ){
			// Expected format is room<nickname<text. A message with no '<' is shown only when
			// GMONLY sent it.
			string[] split = message.message.Split( new [] { '<' } );
			if( split.Length <= 1 ){
				if( (message.sender.name == GMONLY) == true ){
					Add_Text( string.Format( "<green>{0}</green>", message.message ), string.Empty, string.Empty );
				}
				return;
			}

			// Drops messages meant for other rooms on the shared channel.
			if( this.room != split[0] ){
				return;
			}
			if( (message.sender.name == GMONLY) == true ){
				Add_Text( string.Format( "<green>{0}</green>", split[2] ), string.Empty, string.Empty );
				return;
			}
			
			// The nickname shown comes from the message text, but the id passed on is the SendBird
			// sender id, so Add_Ban blocks the real sender.
			string str_sender = split[1];
			
			Add_Text( string.Format( "<blue>{0}:</blue> {1}", str_sender, split[2] ), id, str_sender );
		} else if( channel.url == KOREAN_EVENT ){
			if( (message.sender.name == GMONLY) == true ){
				Add_Text( string.Format( "<green>{0}</green>", message.message ), string.Empty, string.Empty );
				return;
			}
			// KOREAN_EVENT messages carry nickname<text, with no room field.
			string[] split = message.message.Split( new [] { '<' } );
			
			Add_Text( string.Format( "<blue>{0}:</blue> {1}", split[0], split[1] ), id, split[0] );
		}
	}

	/// <summary>
	/// Goes up by one for each added line, so UI can spot changes by comparing versions.
	/// </summary>
	public int ver{ get; private set; }

	public void Add_Text( string text ){
		this.Add_Text( text, string.Empty, string.Empty );
	}
	public void Add_Text( string text, string id, string nickname ){
		// Empty text is ignored and ver stays the same.
		if( string.IsNullOrEmpty( text ) ){ return; }


		this.list_message.Add(
			new addon_sendbird_message( id, nickname, text )
		);

		// Example: with list_message_max 100 and 103 entries, the 3 oldest are removed.
		int rest = this.list_message.Count - this.list_message_max;
		if(  rest > 0 ){
			this.list_message.RemoveRange( 0, rest );
		}
		++ver;
	}
	
	/// <summary>
	/// Starts from the current reachability so the first comparison has a baseline.
	/// </summary>
	private IEnumerator checkNetworkConnection(){
		this.networkState = Application.internetReachability;
		while( true ){
			yield return new WaitForSeconds( 10 );
			
			if( networkState_passCheck ){ networkState = Application.internetReachability; } else {
				var next = Application.internetReachability;
				if( this.networkState != next ){
					Disconnect();
				}
				networkState = next;
			}
		}
	}

	/// <summary>
	/// Empty or already listed ids are ignored without an alert; a full list shows an alert
	/// instead.
	/// </summary>
	public void Add_Ban( string id, string nickname ){
		if( string.IsNullOrEmpty( id ) ){ return; }
		if( this.Has_Ban( id ) ){ return; }
		if( this.list_ban.Count > this.list_ban_max ){
			ui.ins.alert.alert( "alert_addon_sendbird_ban_max", true );
			return;
		}

		this.list_ban.Add( new addon_sendbird_ban( id, nickname ) );
		ui.ins.alert.alert( "alert_addon_sendbird_ban", true );
	}
	public void Remove_Ban( string id ){
		// Removes only the first match, and the break ends the loop right after the list changes.
		foreach( var ban in this.list_ban ){
			if( ban.id == id ){
				this.list_ban.Remove (ban);
				ui.ins.alert.alert( "alert_addon_sendbird_ban_cancel", true );
				Refresher.UI.Invoke();
				break;
			}
		}
	}
	public bool Has_Ban( string id ){
		// An empty id, which Add_Text gives to system and operator lines, never counts as blocked.
		if( id == string.Empty ){ return false; }
		foreach( var ban in this.list_ban ){
			if( ban.id == id ){
				return true;
			}
		}
		return false;
	}
}

/// <summary>
/// One blocked sender. toJson and the JSONNode constructor mirror each other so the entry survives
/// the PlayerPrefs round trip.
/// </summary>
[System.Serializable]
public class addon_sendbird_ban {
	public string id;
	public string nickname;

	public addon_sendbird_ban( string id, string nickname ){
		this.id = id;
		this.nickname = nickname;
	}
	public addon_sendbird_ban( JSONNode json ){
		this.id = json["id"].Value;
		this.nickname = json["nickname"].Value;
	}

	public JSONNode toJson{
		get{
			JSONNode local = new JSONClass();
			local["id"] = id;
			local["nickname"] = nickname;
			return local;
		}
	}
}

/// <summary>
/// One chat line. id and nickname are empty for system, broadcast and operator lines, which have no
/// sender to block.
/// </summary>
public struct addon_sendbird_message{
	public string id;
	public string nickname;
	public string text;
	public addon_sendbird_message( string id, string nickname, string text ){
		this.text = text;
		this.id = id;
		this.nickname = nickname;
	}
}
