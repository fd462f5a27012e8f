/*
 * Lets event handlers send a yes/no answer back; Answer starts false.
 */
using System;

namespace SecurePackLibrary
{
  public class BooleanQuestionEventArgs : EventArgs
  {
    private bool answer;

    public bool Answer
    {
      get { return answer; }
      set { answer = value; }
    }
  }
}
