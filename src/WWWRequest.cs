/*
 * Runs URL requests through Unity's WWW on prefab-created MonoBehaviour objects and reports the
 * outcome as a state that callers poll. Create or CreateAndRequest instantiates the WWWRequest
 * resource and registers the component with its GameObject in requestTable. Destroy disposes the
 * WWW, destroys the object and unregisters it. Request starts the _request coroutine, which
 * retries failed downloads and can time out. Callers read the result once through GetTexture,
 * GetText, GetBytes or GetError, each of which returns the state to STANDBY.
 */
using UnityEngine;
using System.Collections;

public class WWWRequest : MonoBehaviour 
{
	public enum STATE
	{
		STANDBY,
		REQUEST,
		RESPONSE,
		ERROR,
        ERROR_TIMEOUT,
	}
	/// <summary>
	/// RetryMax extra attempts follow a failed download, so there are up to three tries in all.
	/// </summary>
	const int RetryMax=2;
	const float RetrySleepTime=0.1f;

	UnityEngine.WWW _www;
	string _url;
	STATE _state;

	int retryNum = RetryMax;

	void Start()
	{
		// Keeps the request object alive across scene loads until Destroy removes it.
		DontDestroyOnLoad(this);
	}

	static Hashtable requestTable = new Hashtable();

    static bool isExistRequest = false;

	public string url {
        get {
            return _url;
        }
    }

	public STATE state {
        get {
            return _state;
        }
    }

	public bool isError {
		get {
			return _state == STATE.ERROR || _state == STATE.ERROR_TIMEOUT;
		}
	}

	public static WWWRequest Create()
	{
		GameObject requestObj = (GameObject)Instantiate(Resources.Load("WWWRequest"));
		WWWRequest requestCompo = requestObj.GetComponent<WWWRequest>();

		requestTable[requestCompo] = requestObj;
		return requestCompo;
	}

	public static void Destroy(WWWRequest wwwRequest)
	{
		//-- 管理テーブルから捜しだす --
		GameObject requestObj = (GameObject)requestTable[wwwRequest];
		if (requestObj != null) {
			if(wwwRequest._www != null) {
				wwwRequest._www.Dispose();
				wwwRequest._www = null;
			}
			Destroy(requestObj);
		}
		//-- 管理テーブルから消去 --
		requestTable.Remove(wwwRequest);
	}

	public static WWWRequest CreateAndRequest(string url)
	{
		return CreateAndRequest(url,null);
	}

	public static WWWRequest CreateAndRequest(string url, WWWForm form)
	{
		//-- 生成 --
		GameObject requestObj = (GameObject)Instantiate(Resources.Load("WWWRequest"));
		WWWRequest requestCompo = requestObj.GetComponent<WWWRequest>();

		requestTable[requestCompo] = requestObj;

		//-- リクエスト --
		requestCompo.Request(url,form);
		return requestCompo;
	}

	public void Request(string url)
	{
		this.Request(url, null);
	}
	public void Request(string url, WWWForm form)
	{
		StartCoroutine(_request(url,form));
	}

	private IEnumerator _request(string url, WWWForm form)	
	{
		bool isTimeOut = false;
		float timer = 0;

        // リクエストが送信中だったらフラグが戻るまで待つ
		if (_www != null) {
			_www.Dispose();
			_www = null;
		}
        while (true) {
            if (_state != STATE.REQUEST) {
                break;
            }
            yield return null;
        }

        retryNum = RetryMax;
        while (true) {
            _state = STATE.REQUEST;

            if (form != null) {
                _www = new WWW(url,form);
            } else {
                _www = new WWW(url);
            }
            
            _url = url;
            
            // Time is counted in 0.2-second polling steps rather than measured, so the limit is
            // 150 polls. timer is not reset on retry, so the 30 seconds cover every attempt.
            while (true) {
                timer += 0.2f;
                if (timer >= 30f) {
                    isTimeOut = true;	
                    _www.Dispose();
                    _www = null;
                    break;
                }
                
                if(_www == null) {
                    _state = STATE.STANDBY;
                    yield break;
                }
                
                if (_www.isDone) {
                    break;
                }
                yield return new WaitForSeconds(0.2f);
            }

            if (isTimeOut || _www == null) {
                _state = STATE.ERROR_TIMEOUT;
            } else if(_www.error != null) {
                DebugUtils.Log(_www.url+":"+_www.error);
                // After an error, the WWW is disposed and the attempt repeats after RetrySleepTime
                // until retryNum reaches zero; then the state becomes ERROR.
                if (retryNum > 0) {
                    --retryNum;
                    _www.Dispose();
                    yield return new WaitForSeconds(RetrySleepTime);
                    continue;
                }
                _state = STATE.ERROR;				
            } else {
                _state = STATE.RESPONSE;
            }
            break;
        }
	}


	///////////////////////////////////////////////////////////////
	/* 引数なし */

	/* ダウンロードの進捗状況（０～１）*/
	public float GetProgress()
	{
		if (_www == null) {
			return 0f;
		}
		return _www.progress;
	}

	/* Texture2D取得（状態の値をSTANDBYにする。)*/
	public Texture2D GetTexture()
	{
		// The first successful getter moves the state to STANDBY, so a response can be read only
		// once; later calls to any getter return null.
		if (_state != STATE.RESPONSE) {
			return null;
		}

		_state = STATE.STANDBY;
		return _www.texture;
	}

	/* Text取得（状態の値をSTANDBYにする。)*/
	public string GetText()
	{
		if (_state != STATE.RESPONSE) {
			return null;
		}

		_state = STATE.STANDBY;

		DebugUtils.Log("[URL]\n"+url+"\n[TEXT]\n"+_www.text);
		return _www.text;
	}

	/* byte取得（状態の値をSTANDBYにする。）*/
	public byte[] GetBytes()
	{
		if (_state != STATE.RESPONSE) {
			return null;
		}

		_state = STATE.STANDBY;

		return _www.bytes;
	}

	/* error取得（状態の値をSTANDBYにする。）*/
	public string GetError()
	{
		if (isError == false) {
			return null;
		}
	
		_state = STATE.STANDBY;

		// After a timeout, _www has already been cleared, so this call resets the state but
		// returns null.
		return _www != null ? _www.error : null;
	}

    public static bool IsExistRequest()
    {
        foreach (WWWRequest wwwRequest in requestTable.Keys) {
            if (wwwRequest.state == STATE.REQUEST) {
                return true;
            }
        }
        return false;
    }
    
    public static void Update()
    {
        // Snapshots whether any registered request is in REQUEST. IsExistRequestByUpdate returns
        // the value from the last call, or false before any call, while IsExistRequest scans the
        // table live.
        isExistRequest = false;
        foreach (WWWRequest wwwRequest in requestTable.Keys) {
            if (wwwRequest.state == STATE.REQUEST) {
                isExistRequest = true;
            }
        }
    }
    public static bool IsExistRequestByUpdate()
    {
        return isExistRequest;
    }
}
