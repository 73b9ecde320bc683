/*
 * Result of a database call: a success flag, the data when it succeeded, and messages for the
 * user.
 */
using System.Collections.Generic;
using System.Data;

namespace FT.GenericBL
{
    public class GenericResponse
    {
        public bool ResponseStatus = false;
        public DataSet ResponseDataset = null;
        public List<string> Messages = new List<string>();
    }
}
