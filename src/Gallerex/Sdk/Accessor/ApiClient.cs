/*
 * Sends one POST to a fixed URL and is then polled until the result settles into a packet. Request
 * starts the transfer and notes the real-time start. Each Update checks timeout, then network
 * error, then the parse result. Finish stores the final status, puts an ErrorPacket in place of
 * the result on failure and disposes the request. Subclasses supply the parser and the three error
 * texts.
 */
using System;
using Gallerex.Sdk.Api;
using Gallerex.Sdk.Http;
using UnityEngine;

namespace Gallerex.Sdk.Accessor
{
    /// <summary>
    /// APIクライアント。リクエストを送り、レスポンスをパケットにする
    /// </summary>
    public abstract class ApiClient<T> where T : ApiPacket, new()
    {
        /// <summary>
        /// 通信状態。エラーのときはエラーパケットのエラーコードになる
        /// </summary>
        public enum Status
        {
            NONE = 0,           // リクエスト前
            REQUEST = 1,        // 通信中
            COMPLETE = 2,       // 受信完了
            SERVER_ERROR = 3,   // レスポンスが解析できない
            NETWORK_ERROR = 4,  // 通信エラー
            TIMEOUT = 5,        // タイムアウト
        }

        /// <summary>
        /// Subclasses can add headers and form fields here before Request posts them.
        /// </summary>
        protected HttpClient httpClient = new HttpClient();

        private readonly string url;

        private readonly float timeout;

        private WWW www;

        private float requestTime;

        /// <summary>
        /// Result of the last finished request; null until one finishes.
        /// </summary>
        private ApiPacket packet;

        public Status status { get; private set; }

        protected ApiClient(string url, float timeout)
        {
            this.url = url;
            this.timeout = timeout;
        }

        public abstract RawPacketParser<T> GetRawPacketParser();

        public abstract string NetworkErrorMessage { get; }

        public abstract string ServerErrorMessage { get; }

        public abstract string TimeoutErrorMessage { get; }

        /// <summary>
        /// リクエストを送る
        /// </summary>
        public void Request()
        {
            www = httpClient.Post(url);
            requestTime = Time.realtimeSinceStartup;
            status = Status.REQUEST;
        }

        /// <summary>
        /// 通信が終わったか(エラーも含む)
        /// </summary>
        public bool CheckCompleteUpdate()
        {
            // Any packet counts as done, including an ErrorPacket.
            return Update() != null;
        }

        /// <summary>
        /// 通信を進め、終わっていればレスポンスのパケット(パケット、ErrorPacket、MaintenancePacket)を返す。通信中は null
        /// </summary>
        public ApiPacket Update()
        {
            // Before Request or after Finish there is nothing to poll, so the stored packet comes
            // back unchanged.
            if (status != Status.REQUEST)
            {
                return packet;
            }

            if (!www.isDone)
            {
                // Uses unscaled real time: with timeout 10 and a start at 3.0 s, a request still
                // waiting at 13.5 s ends as TIMEOUT, and this call returns the ErrorPacket.
                if (Time.realtimeSinceStartup - requestTime > timeout)
                {
                    Finish(Status.TIMEOUT, TimeoutErrorMessage);
                }
                return packet;
            }

            if (!string.IsNullOrEmpty(www.error))
            {
                Finish(Status.NETWORK_ERROR, NetworkErrorMessage);
                return packet;
            }

            // Parse exceptions are only logged; if no packet was produced, the null check below
            // reports SERVER_ERROR.
            try
            {
                packet = GetRawPacketParser().Parse(www.text);
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogException(e);
            }

            if (packet == null)
            {
                Finish(Status.SERVER_ERROR, ServerErrorMessage);
                return packet;
            }

            Finish(Status.COMPLETE, null);
            return packet;
        }

        private void Finish(Status result, string errorMessage)
        {
            if (result != Status.COMPLETE)
            {
                // errorCode carries the Status number, e.g. 4 for NETWORK_ERROR; on COMPLETE the
                // parsed packet is kept.
                packet = new ErrorPacket { errorCode = (int)result, errorLevel = 0, message = errorMessage };
            }
            status = result;
            www.Dispose();
            www = null;
        }
    }
}
