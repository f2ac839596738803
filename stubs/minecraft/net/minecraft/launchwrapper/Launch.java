// Stand-in für den Minecraft-1.12.2-Client (Forge über LaunchWrapper): ersetzt net.minecraft.launchwrapper.Launch,
// den der GameService des Launchers mit "java -Xmx..G -cp <libraries/*.jar> net.minecraft.launchwrapper.Launch ..." startet.
// Gibt alle Argumente aus und zeigt sie (außer headless) in einem kleinen Fenster; schließt man es, endet der Prozess.
package net.minecraft.launchwrapper;

import java.awt.BorderLayout;
import java.awt.Font;
import java.awt.GraphicsEnvironment;
import java.lang.management.ManagementFactory;
import java.util.ArrayList;
import java.util.List;
import javax.swing.BorderFactory;
import javax.swing.JFrame;
import javax.swing.JLabel;
import javax.swing.JScrollPane;
import javax.swing.JTextArea;
import javax.swing.SwingUtilities;
import javax.swing.WindowConstants;

public final class Launch {
    private Launch() { }

    public static void main(String[] args) {
        List<String> jvmArgs = ManagementFactory.getRuntimeMXBean().getInputArguments();
        System.out.println("QuameTro Minecraft-Stand-in");
        for (String arg : jvmArgs) System.out.println("JVM: " + arg);
        for (String arg : args) System.out.println(arg);
        System.out.flush();

        if (GraphicsEnvironment.isHeadless()) return;

        final String user = option(args, "--username", "?");
        final String server = option(args, "--server", null);
        final String title = "Minecraft 1.12.2 (QuameTro-Stand-in) – " + user;
        final String heading = "<html><b>QuameTro Minecraft-Stand-in</b><br>Spieler: " + escape(user)
                + "<br>" + (server == null ? "Kein Schnellstart-Server" : "Verbindet mit " + escape(server + ":" + option(args, "--port", "25565")))
                + "</html>";
        final StringBuilder text = new StringBuilder("JVM-Argumente:\n");
        for (String arg : jvmArgs) text.append("  ").append(arg).append('\n');
        text.append("\nProgrammargumente:\n");
        for (String line : pairs(args)) text.append("  ").append(line).append('\n');

        SwingUtilities.invokeLater(() -> {
            JFrame frame = new JFrame(title);
            frame.setDefaultCloseOperation(WindowConstants.EXIT_ON_CLOSE);
            JLabel label = new JLabel(heading);
            label.setBorder(BorderFactory.createEmptyBorder(8, 8, 8, 8));
            JTextArea area = new JTextArea(text.toString());
            area.setEditable(false);
            area.setFont(new Font(Font.MONOSPACED, Font.PLAIN, 12));
            frame.getContentPane().add(label, BorderLayout.NORTH);
            frame.getContentPane().add(new JScrollPane(area), BorderLayout.CENTER);
            frame.setSize(720, 480);
            frame.setLocationRelativeTo(null);
            frame.setVisible(true);
        });
    }

    /** Wert hinter einer Option wie "--username", sonst der Vorgabewert. */
    private static String option(String[] args, String name, String fallback) {
        for (int i = 0; i + 1 < args.length; i++) if (args[i].equals(name)) return args[i + 1];
        return fallback;
    }

    /** Fasst "--name wert" zu einer Zeile zusammen, damit das Fenster lesbar bleibt. */
    private static List<String> pairs(String[] args) {
        List<String> lines = new ArrayList<>();
        for (int i = 0; i < args.length; i++) {
            boolean hasValue = args[i].startsWith("--") && i + 1 < args.length && !args[i + 1].startsWith("--");
            lines.add(hasValue ? args[i] + " " + args[++i] : args[i]);
        }
        return lines;
    }

    private static String escape(String s) {
        return s.replace("&", "&amp;").replace("<", "&lt;").replace(">", "&gt;");
    }
}
