/*
 * Checks every frame whether a piece's world position, and optionally one local rotation angle,
 * lies within a threshold of a target transform. It reports the result to a BoolOnOrOff through
 * SetBool, tagged with this component's index. LateUpdate picks one of three checks from the
 * posWin and rotWin flags, and each check ends by calling SendTrue or SendFalse, so a value is
 * sent on every frame until Win is called. The rotation checks test only the first set flag among
 * axisX, axisY and axisZ.
 */
using UnityEngine;

public class BoolOnOffPosThreshold : MonoBehaviour
{
    /// <summary>
    /// Passed unchanged as the second argument of every SetBool call this component makes.
    /// </summary>
    public int index;
    public BoolOnOrOff boolWin;
    /// <summary>
    /// Set only by Win, and nothing in this class clears it, so once set the component stops
    /// evaluating and sending for good.
    /// </summary>
    bool win;
    public Transform objTrans;
    public Transform winTrans;
    public bool posWin;
    /// <summary>
    /// Half-width of the accepted box on each world axis; the tests are strict, so zero or a
    /// negative value never passes.
    /// </summary>
    public float posThreshold;
    public bool rotWin;
    /// <summary>
    /// Allowed deviation in degrees on the chosen axis, measured after both angles are wrapped into
    /// -180 to 180; also strict, so zero never passes.
    /// </summary>
    public float rotThreshold;
    /// <summary>
    /// Only the first set flag in the order X, Y, Z is tested, so setting several acts the same as
    /// setting just the earliest.
    /// </summary>
    public bool axisX;
    public bool axisY;
    public bool axisZ;

    private void LateUpdate()
    {
        if (!win)    //  Only calculate if we have not scored a win condition yet
        {
            // These branches cover every combination except both flags false, in which case
            // nothing is evaluated or sent that frame.
            if (posWin && !rotWin)
            {
                PosWinCond();
            }
            else if (rotWin && !posWin)
            {
                RotWinCond();
            }
            else if (posWin && rotWin)
            {
                PosRotWinCond();
            }
        }
    }

    /// <summary>
    /// Tests an axis-aligned box of half-side posThreshold around the target, not a sphere. With
    /// the target at (0,0,0) and posThreshold 1, a piece at (0.9, 0.9, 0.9) passes although it is
    /// about 1.56 away, while (1, 0, 0) fails because the bounds are exclusive. The first failing
    /// comparison sends false, and only passing all six sends true.
    /// </summary>
    void PosWinCond ()
    {
        //  Win Condition evaluation
        if (objTrans.position.x > winTrans.position.x - posThreshold)
        {
            if (objTrans.position.x < winTrans.position.x + posThreshold)
            {
                if (objTrans.position.y > winTrans.position.y - posThreshold)
                {
                    if (objTrans.position.y < winTrans.position.y + posThreshold)
                    {
                        if (objTrans.position.z > winTrans.position.z - posThreshold)
                        {
                            if (objTrans.position.z < winTrans.position.z + posThreshold)
                            {
                                SendTrue();
                            }
                            else
                            {
                                SendFalse();
                            }
                        }
                        else
                        {
                            SendFalse();
                        }
                    }
                    else
                    {
                        SendFalse();
                    }
                }
                else
                {
                    SendFalse();
                }
            }
            else
            {
                SendFalse();
            }
        }
        else
        {
            SendFalse();
        }
    }
    /// <summary>
    /// localEulerAngles are relative to each transform's parent and come in degrees from 0 to 360,
    /// so both values are wrapped before the threshold is applied.
    /// </summary>
    void RotWinCond()
    {
        if (axisX)  //  Use X Axis
        {
            float x = objTrans.localEulerAngles.x;
            // The piece's and the target's angles are wrapped into -180 to 180, so 350 becomes -10.
            x = x > 180 ? x - 360 : x;
            // The target's angle is read again each frame, so if the target rotates, the accepted
            // range moves with it.
            float winX = winTrans.localEulerAngles.x;
            winX = winX > 180 ? winX - 360 : winX;
            // With winX 10 and rotThreshold 5, only x strictly between 5 and 15 passes; a piece at
            // 350 becomes -10 and fails.
            if (x > winX - rotThreshold)
            {
                if (x < winX + rotThreshold)
                {
                    SendTrue();
                }
                else
                {
                    SendFalse();
                }
            }
            else
            {
                SendFalse();
            }
        }
        else if (axisY)  //  Use Y Axis
        {
            float y = objTrans.localEulerAngles.y;
            y = y > 180 ? y - 360 : y;
            float winY = winTrans.localEulerAngles.y;
            winY = winY > 180 ? winY - 360 : winY;
            if (y > winY - rotThreshold)
            {
                if (y < winY + rotThreshold)
                {
                    SendTrue();
                }
                else
                {
                    SendFalse();
                }
            }
            else
            {
                SendFalse();
            }
        }
        else if (axisZ)  //  Use Z Axis
        {
            float z = objTrans.localEulerAngles.z;
            z = z > 180 ? z - 360 : z;
            float winZ = winTrans.localEulerAngles.z;
            winZ = winZ > 180 ? winZ - 360 : winZ;
            if (z > winZ - rotThreshold)
            {
                if (z < winZ + rotThreshold)
                {
                    SendTrue();
                }
                else
                {
                    SendFalse();
                }
            }
            else
            {
                SendFalse();
            }
        }
        else    //  No arial specified, just send false
        {
            // Reached when rotWin is set alone but no axis flag is, so the receiver is told false
            // on every frame.
            SendFalse();
        }

    }
    /// <summary>
    /// A position failure on any axis sends false. When the position passes and no axis flag is set,
    /// nothing is sent.
    /// </summary>
    void PosRotWinCond()
    {
        //  Win Condition evaluation
        if (objTrans.position.x > winTrans.position.x - posThreshold)
        {
            if (objTrans.position.x < winTrans.position.x + posThreshold)
            {
                if (objTrans.position.y > winTrans.position.y - posThreshold)
                {
                    if (objTrans.position.y < winTrans.position.y + posThreshold)
                    {
                        if (objTrans.position.z > winTrans.position.z - posThreshold)
                        {
                            if (objTrans.position.z < winTrans.position.z + posThreshold)
                            {
                                // Rotation is checked only after all six position comparisons
                                // pass, so a piece that is turned correctly but in the wrong place
                                // still gets false.
                                if (axisX)  //  Use X Axis
                                {
                                    float x = objTrans.localEulerAngles.x;
                                    x = x > 180 ? x - 360 : x;
                                    float winX = winTrans.localEulerAngles.x;
                                    winX = winX > 180 ? winX - 360 : winX;
                                    if (x > winX - rotThreshold)
                                    {
                                        if (x < winX + rotThreshold)
                                        {
                                            SendTrue();
                                        }
                                        else
                                        {
                                            SendFalse();
                                        }
                                    }
                                    else
                                    {
                                        SendFalse();
                                    }
                                }
                                else if (axisY)  //  Use Y Axis
                                {
                                    float y = objTrans.localEulerAngles.y;
                                    y = y > 180 ? y - 360 : y;
                                    float winY = winTrans.localEulerAngles.y;
                                    winY = winY > 180 ? winY - 360 : winY;
                                    if (y > winY - rotThreshold)
                                    {
                                        if (y < winY + rotThreshold)
                                        {
                                            SendTrue();
                                        }
                                        else
                                        {
                                            SendFalse();
                                        }
                                    }
                                    else
                                    {
                                        SendFalse();
                                    }
                                }
                                else if (axisZ)  //  Use Z Axis
                                {
                                    float z = objTrans.localEulerAngles.z;
                                    z = z > 180 ? z - 360 : z;
                                    float winZ = winTrans.localEulerAngles.z;
                                    winZ = winZ > 180 ? winZ - 360 : winZ;
                                    if (z > winZ - rotThreshold)
                                    {
                                        if (z < winZ + rotThreshold)
                                        {
                                            SendTrue();
                                        }
                                        else
                                        {
                                            SendFalse();
                                        }
                                    }
                                    else
                                    {
                                        SendFalse();
                                    }
                                }
                            }
                            else
                            {
                                SendFalse();
                            }
                        }
                        else
                        {
                            SendFalse();
                        }
                    }
                    else
                    {
                        SendFalse();
                    }
                }
                else
                {
                    SendFalse();
                }
            }
            else
            {
                SendFalse();
            }
        }
        else
        {
            SendFalse();
        }
    }
    /// <summary>
    /// Both senders are public, so other code can send a value under this index; while Win has not
    /// been called, the next LateUpdate sends its own value again.
    /// </summary>
    public void SendTrue()
    {
        boolWin.SetBool(true, index);
    }
    public void SendFalse()
    {
        boolWin.SetBool(false, index);
    }
    /// <summary>
    /// After this call LateUpdate skips every check, so the value sent last stays the final one
    /// from this component.
    /// </summary>
    public void Win()
    {
        win = true;
    }
}
