using System.IO;
using System.Linq;

namespace PB2PC.Backend
{
    /// <summary>
    /// Takes the kinematics of the Post Builder post into the new post.
    /// </summary>
    public class ImportPbKinematics
    {
        /// <summary>
        /// Writes PB_Imported_Layer/PB_Imported_Kinematics.tcl with the kinematic variables of the post
        /// and sources it from post.tcl.
        /// </summary>
        public void GetKinVariables(string pui, string postname, string outputFolder)
        {
            string kinematics = Path.Combine(outputFolder, "PB_Imported_Layer", "PB_Imported_Kinematics.tcl");
            File.WriteAllLines(kinematics, GetPbSettings.ReadPairs(File.ReadAllLines(pui), "KINEMATIC VARIABLES")
                .Select(p => "set " + p[0].TrimStart('$') + " \"" + p[1] + "\""));
            File.AppendAllLines(Path.Combine(outputFolder, postname + ".tcl"),
                new string[] { "source \"" + CreatePostConfigurator.TclPath(kinematics) + "\"" });
        }
    }
}
