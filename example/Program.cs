using UnityEngine;

Application.levels["Level1"] = Level.Build;
Application.LoadLevel("Level1");
System.Console.WriteLine(Play.Show());
string line;
while(!Application.quit && (line = System.Console.ReadLine()) != null){
	Play.Run(line);
	System.Console.WriteLine(Play.Show());
}
