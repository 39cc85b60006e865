using System;
using System.Threading;
using System.Threading.Tasks;
using Tizen;

namespace Tizen.TV.Service.Ambient.Util
{
    /// <summary>
    /// Wraps one HTTP call with cancellation, timing and bounded retries; an expired token triggers
    /// a reset before the next attempt.
    /// </summary>
    internal static class CommonHttpJob
    {

        /// <summary>
        /// Http 요청을 간단하게 실행하고 thrown exception을 정해진 방식에 맞게 처리.
        /// Auth 만료의 경우 token 재생성후 정해진 횟수만큼 재시도
        /// </summary>
        public static async Task<string> Do(CancellationToken ct, string comment, Func<Task<string>> act)
        {
            int tryCount = 0;

            while(true)
            {
                try
                {
                    ct.ThrowIfCancellationRequested();

                    // The attempt number goes into the timer label, so the first try logs as "r0",
                    // the second as "r1", and so on.
                    using (new PerformanceTimer(comment + " r" + tryCount))
                    {
                        var res = await act();

                        if (res != null)
                        {
                            return res;
                        }
                        else
                        {
                            // A null result from the delegate is turned into an empty string, so
                            // callers never receive null.
                            return "";
                        }
                    }
                }
                catch(OperationCanceledException ex)
                {
                    // 취소는 바로 밖으로 throw
                    Log.Error(DEFINE.COMMON.LOG_TAG, "CANCELLED! : " + ex.Message);
                    // Cancellation is rethrown at once and never counted as a retry.
                    throw;
                }
                catch(TokenInvalidException)    // token 만료 (서버가 각 엔드포인트마다 auth 만료시 errorcode 다른것으로 반환)
                {
                    Log.Error(DEFINE.COMMON.LOG_TAG, "need to regenerate token");
                    // Token 초기화. 다음 loop에서 SATManager가 자연스럽게 Invalid한 Cache를 지우고 새로 토큰 생성 시도함.
                    SATManager.Inst.Reset();
                }
                catch(Exception e)     
                {
                    // Any other failure is logged and retried the same way as an expired token,
                    // only without the reset.
                    InternalLog.Error(DEFINE.COMMON.LOG_TAG, e.ToString());
                }

                tryCount++;

                // With RETRY_MAX at 3, attempts r0, r1 and r2 run, and the third failure throws
                // instead of looping.
                if (tryCount >= DEFINE.COMMON.RETRY_MAX)
                {
                    InternalLog.Error(DEFINE.COMMON.LOG_TAG, " retry count exceeded ");
                    // The last caught exception is not attached, so callers see only this generic
                    // message.
                    throw new Exception("retry count exceeded");
                }

                Log.Error(DEFINE.COMMON.LOG_TAG, "retry " + tryCount);
            }
        }

    }
}
