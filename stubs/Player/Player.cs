// The start, standing in for the Unity player: plays the loading screen, then runs the commands typed
// on standard input, one a line (see README).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Commands: wait N runs N seconds of frames at the fixed 1/60 step, open Name opens that view
// type, click path presses the button there if interactable, and show prints the whole active tree
// or one path.
SceneManager.LoadScene("scene_loading");
GameObject.Instantiate(Resources.Load<GameObject>("UI/LoadingView"));

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2);
    string arg = words.Length > 1 ? words[1] : null;
    GameObject found = arg == null ? null : Find(Children(null), arg.Split('/'));
    switch (words[0])
    {
        case "wait":
            for (int frame = 0; frame < Math.Round(float.Parse(arg) / Time.deltaTime); frame++)
                PlayerLoop.RunFrame();
            break;
        case "open":
            Singleton<UIManager>.Get().CreateView(Enum.Parse<UI_Type_Enum>("E_" + arg));
            break;
        case "click":
            Button button = found?.GetComponent<Button>();
            if (button?.interactable == true)
                button.onClick.Invoke();
            else
                Console.WriteLine((button == null ? "not there: " : "not interactable: ") + arg);
            break;
        case "show":
            Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
            foreach (GameObject go in arg == null ? Children(null) : found == null ? [] : [found])
                Print(go, "");
            break;
    }
}

// The active children, or the active roots for null.
static IEnumerable<GameObject> Children(GameObject go) =>
    (go == null ? SceneManager.GetActiveScene().GetRootGameObjects() : Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject)).Where(child => child.activeSelf);

static GameObject Find(IEnumerable<GameObject> level, string[] path) =>
    level.Where(go => go.name == path[0]).Select(go => path.Length == 1 ? go : Find(Children(go), path[1..])).FirstOrDefault(go => go != null);

static void Print(GameObject go, string indent)
{
    Console.WriteLine(indent + go.name + (go.GetComponent<Text>() is Text text ? $" \"{text.text}\""
        : go.GetComponent<Slider>() is Slider slider ? $" {slider.value:0.###}"
        : go.GetComponent<Button>() is Button button ? (button.interactable ? " [button]" : " [button, not interactable]") : ""));
    foreach (GameObject child in Children(go))
        Print(child, indent + "  ");
}
