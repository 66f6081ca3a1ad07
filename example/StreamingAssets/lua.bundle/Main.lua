-- The game's own scripts were not shipped; this Main only reports that Lua started.
function Main()
    print("Lua Main: the game's Lua started")
end
