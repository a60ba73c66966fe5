// Stand-in for the Firebase SDK's Firebase.Database.ValueChangedEventArgs and DatabaseError, the
// arguments of a value listener as the game's handler reads them.
using System;

namespace Firebase.Database
{
    public class DatabaseError
    {
        public string Message { get; private set; }
    }

    public class ValueChangedEventArgs : EventArgs
    {
        public DataSnapshot Snapshot { get; private set; }
        public DatabaseError DatabaseError { get; private set; }
    }
}
