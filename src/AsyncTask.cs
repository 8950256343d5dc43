/*
 * Runs one Action on a thread-pool task that can later be cancelled through a token source created
 * fresh on each Start. Start sets Running, makes the source and launches the action. Stop clears
 * Running and cancels. Wait blocks the calling thread for the given time and then cancels only if
 * Running has already been cleared. Start must come first, because the token source exists only
 * after it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// 异步任务定义
/// </summary>
public class AsyncTask
{
    bool mRunning;
    /// <summary>
    /// 异步
    /// </summary>
    Task mCurrentTask;
    #region 终止线程方式二


    CancellationTokenSource mTokenSource;
    CancellationToken mToken;
    #endregion

    private Action mAction;
    public bool Running
    {
        get { return mRunning; }
        set { mRunning = value; }
    }
    public Task mTask{
        get
        {
            return mCurrentTask;
        }
        private set
        {
            mCurrentTask = value;
        }
    }
    public AsyncTask(Action task)
    {
        mAction = task;
        Running = false;
    }
    /// <summary>
    /// 启动一个异步线程做某些事情
    /// </summary>
    public void Start()
    {
        Running = true;
        mTokenSource = new CancellationTokenSource();
        mToken = mTokenSource.Token;
        // Cancelling the token only keeps the task from starting if it has not begun yet, because
        // the action itself is not given the token.
        mTask = Task.Factory.StartNew(mAction,mToken);
    }

    public void Wait(int millionseconds)
    {
        Task.Delay(millionseconds).Wait();
        if (!Running)
        {
            mTokenSource.Cancel();
            try
            {
                // The OperationCanceledException thrown here is caught and discarded, so the call
                // returns normally.
                mToken.ThrowIfCancellationRequested();
            }
            catch
            {

            }
        }

    }

    public void Stop()
    {
        Running = false;
        mTokenSource.Cancel();
        try
        {
            mToken.ThrowIfCancellationRequested();
        }
        catch 
        {

        }
    }
}
